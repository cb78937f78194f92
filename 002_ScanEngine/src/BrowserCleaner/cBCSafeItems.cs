/*
 * Holds one record of four values: an integer ID, two more integer codes and an add-on name. Each
 * value sits in a private field behind a plain get/set property with no checks, so any value,
 * including a null name, is stored as given.
 */
using System;

namespace BrowserCleaner
{
    public class cBCSafeItems
    {
        #region Fields

        private Int32 m_nID;
        private Int32 m_nBrowser;
        private Int32 m_nType;
        private string m_sAddonName;

        #endregion

        #region Properties

        public Int32 nID
        {
            get { return m_nID; }
            set { m_nID = value; }
        }

        public Int32 nBrowser
        {
            get { return m_nBrowser; }
            set { m_nBrowser = value; }
        }

        public Int32 nType
        {
            get { return m_nType; }
            set { m_nType = value; }
        }

        public string sAddonName
        {
            get { return m_sAddonName; }
            set { m_sAddonName = value; }
        }
        #endregion

        #region Constructors

        public cBCSafeItems()
        {
        }

        #endregion
    }
}
