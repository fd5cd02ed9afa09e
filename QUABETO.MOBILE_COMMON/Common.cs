/*
 * Converts a DataSet to and from an XML string so tabular data can travel as text. Serialize
 * writes the rows together with their inline schema. DeSerialize reads such a string back, using
 * the embedded schema when it is present. Both methods are static and keep no state, so they can
 * be called in any order.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Xml.Serialization;

namespace QUABETO.MOBILE_COMMON
{
    internal class Common
    {
        #region Serialization and De-Serialization

        #region De-Serialization
        /// <summary>
        /// De-Serialize the Dataset
        /// </summary>
        /// <param name="xmlString">XML String</param>
        /// <returns>DataSet</returns>
        public static DataSet DeSerialize(string xmlString)
        {
            DataSet objDataSet = null;
            StringReader objStringReader = null;
            try
            {
                objDataSet = new DataSet();
                objStringReader = new StringReader(xmlString);
                // DTD processing is prohibited and no resolver is set, so input carrying a DOCTYPE
                // makes ReadXml throw an XmlException instead of expanding or fetching anything; a
                // null xmlString already fails one line earlier in the StringReader constructor.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader xmlReader = XmlReader.Create(objStringReader, settings))
                {
                    objDataSet.ReadXml(xmlReader);
                }
                objStringReader.Close();

                return objDataSet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (objStringReader != null)
                {
                    objStringReader.Dispose();
                    objStringReader = null;
                }

                if (objDataSet != null)
                {
                    objDataSet.Dispose();
                    objDataSet = null;
                }
            }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Serialize the Dataset
        /// </summary>
        /// <param name="dataSet">Dataset</param>
        /// <returns>XML String</returns>
        public static string Serialize(DataSet dataSet)
        {
            StringWriter objStringWriter = null;
            try
            {
                objStringWriter = new StringWriter();
                // WriteSchema puts the schema ahead of the rows, which lets DeSerialize restore
                // column types rather than infer every column as text.
                dataSet.WriteXml(objStringWriter, XmlWriteMode.WriteSchema);
                objStringWriter.Close();

                // ToString still returns the written text after Close, because a closed
                // StringWriter keeps its buffer.
                return objStringWriter.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (objStringWriter != null)
                {
                    objStringWriter.Dispose();
                    objStringWriter = null;
                }
            }
        }
        #endregion

        #endregion
    }
}
