/*
 * Describes one member returned by a member search: identity, ID card, mobile number, age and Dob,
 * gender, marital status, address down to village, the RELATIONID_EMP and RELATION_EMP pair, a
 * photo and RemSumInsured. It has no behaviour, and each property reads or writes its own private
 * string field. Most fields start as String.Empty, but MemberPhoto and RemSumInsured start as
 * null, so code reading a fresh instance must handle both empty and null.
 */
using System;

namespace QUABETO.MOBILE_COMMON
{
    public class MemberSearchBO
    {
        //Member Search
        public String entitycode
        {
            get { return _entitycode;}
            set { _entitycode = value;}
        }

        public String ISPRIMARY
        {
            get { return _isPrimary; }
            set { _isPrimary = value; }
        }


        public String MemberName
        {
            get { return _memberName; }
            set { _memberName = value; }
        }


        public String MemberName_V
        {
            get { return _memberNameV; }
            set { _memberNameV = value; }
        }

        public String URN
        {
            get { return _urn; }
            set { _urn = value; }
        }
        public String IdCardType
        {
            get { return _idCardType; }
            set { _idCardType = value; }
        }
        public String IdCardNo
        {
            get { return _idCardNo; }
            set { _idCardNo = value; }
        }

        public String MobileNo
        {
            get { return _membMob; }
            set { _membMob = value; }
        }
        /// <summary>
        /// Age and Dob are stored separately as free text, and nothing keeps them consistent with
        /// each other.
        /// </summary>
        public String Age
        {
            get { return _age; }
            set { _age = value; }
        }
        public String Dob
        {
            get { return _dob; }
            set { _dob = value; }
        }
        
        public String Gender
        {
            get { return _gender; }
            set { _gender = value; }
        }

        public String MaritalStatus
        {
            get { return _maritalStatus; }
            set { _maritalStatus = value; }
        }
        public String Address
        {
            get { return _address; }
            set { _address = value; }
        }
        public String Pincode
        {
            get { return _pincode; }
            set { _pincode = value; }
        }

        public String Country
        {
            get { return _country; }
            set { _country = value; }
        }
        public String State
        {
            get { return _state; }
            set { _state = value; }
        }
        public String District
        {
            get { return _district; }
            set { _district = value; }
        }
        public String Taluk
        {
            get { return _taluk; }
            set { _taluk = value; }
        }
        public String Village
        {
            get { return _village; }
            set { _village = value; }
        }
        public String RELATIONID_EMP
        {
            get { return _RELATIONID_EMP; }
            set { _RELATIONID_EMP = value; }
        }

        public String RELATION_EMP
        {
            get { return _RELATION_EMP; }
            set { _RELATION_EMP = value; }
        }


        /// <summary>
        /// This field has no initializer, so MemberPhoto reads null until it is assigned, unlike
        /// the String.Empty defaults declared below.
        /// </summary>
        private string _MemberPhoto;
        /// <summary>
        /// Gets or sets the member photo
        /// </summary>
        public string MemberPhoto
        {
            get
            {
                return _MemberPhoto;
            }
            set
            {
                _MemberPhoto = value;
            }
        }

        /// <summary>
        /// These declarations give each remaining property its String.Empty starting value; setters
        /// accept any string, including null, without trimming or validation.
        /// </summary>
        string _entitycode = String.Empty, _isPrimary = String.Empty, _memberName = String.Empty, _memberNameV = String.Empty;
        string _urn = String.Empty, _idCardType = String.Empty, _idCardNo = String.Empty, _membMob = String.Empty, _age = String.Empty;
        string _dob = String.Empty, _gender = String.Empty, _maritalStatus = String.Empty, _address = String.Empty, _pincode = String.Empty;
        string _country = String.Empty, _state = String.Empty, _district = String.Empty, _taluk = String.Empty, _village = String.Empty;
        /// <summary>
        /// _RemSumInsured is the one field in this declaration without an initializer, so
        /// RemSumInsured returns null on a new instance while its neighbours return an empty
        /// string.
        /// </summary>
        private string _RELATIONID_EMP = String.Empty, _RELATION_EMP = String.Empty, _RemSumInsured;

        /// <summary>
        /// The remaining sum insured is a string, so any comparison or arithmetic on it needs the
        /// caller to parse it first.
        /// </summary>
        public string RemSumInsured
        {
            get
            {
                return _RemSumInsured;
            }
            set
            {
                _RemSumInsured = value;
            }
        }
    }
}
