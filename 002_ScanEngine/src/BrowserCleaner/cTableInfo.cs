/*
 * Describes the columns for cData.CreateTable. Each cTableField holds a column name, type and
 * constraint, which are joined with spaces into one column definition. cTableFieldList keeps the
 * fields in the order they become columns.
 */
using System.Collections.Generic;

namespace BrowserCleaner
    {
    public class cTableField
    {
        #region Fields

        private string m_Name;
        private string m_Type;
        private string m_Constraint;
        #endregion

        #region Properties

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public string Constraint
        {
            get { return m_Constraint; }
            set { m_Constraint = value; }
        }
        #endregion // Properties

        #region Construct

        public cTableField()
        {
        }
        #endregion //Construct

    }

    public class cTableFieldList : System.IDisposable
    {
        #region Construct

        public cTableFieldList()
        {
            FieldList = new List<cTableField>();
        }
        #endregion //Construct

        /// <summary>
        /// Public and replaceable. Dispose clears it and sets it to null, after which CreateTable
        /// on this list fails and returns false; a second Dispose does nothing.
        /// </summary>
        public List<cTableField> FieldList;

        public void Dispose()
        {
            if (null != FieldList)
            {
                FieldList.Clear();
                FieldList = null;
            }
        }
    }
}
