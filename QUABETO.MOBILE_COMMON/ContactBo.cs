/*
 * Holds one contact row as plain text: Sno, name, district, contact number, email, hospital name,
 * scores, grade and ID. Every property is a string with no parsing or checks, so values such as
 * Scores come back exactly as they were set.
 */
using System;

namespace QUABETO.MOBILE_COMMON
{
    public class ContactBo
    {
        public String Sno
        {
            get { return _sno; }
            set { _sno = value; }
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }


        public String District
        {
            get { return _district; }
            set { _district = value; }
        }


        public String Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        public String Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public String Hospname
        {
            get { return _hospname; }
            set { _hospname = value; }
        }

        public String Scores
        {
            get { return _scores; }
            set { _scores = value; }
        }

        public String Grade
        {
            get { return _grade; }
            set { _grade = value; }
        }

        public String ID
        {
            get { return _id; }
            set { _id = value; }
        }


        /// <summary>
        /// Every backing field starts as String.Empty, so a getter returns an empty string rather
        /// than null until its setter is called; a setter still accepts null.
        /// </summary>
        string _entitycode = String.Empty, _sno = String.Empty, _name = String.Empty, _district = String.Empty;
        string _contact = String.Empty, _email = String.Empty, _hospname = String.Empty, _scores = String.Empty;
        string _grade = String.Empty, _id = string.Empty;
    } 
}
