/*
 * Attribute carrying a communication type name; AllowMultiple lets one target carry several, and
 * Inherited passes them to derived types.
 */
using System;
using System.Linq;

namespace LanneNia.Comms
{
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = true)]
    public class CommunicationAttributes : System.Attribute
    {
        #region Private attributes
        string comms_type = "";
        #endregion

        #region Public properties
        public string CommsType { get { return comms_type; } }
        #endregion

        #region Constructor
        public CommunicationAttributes(String Type)
        {
            comms_type = Type;
        }
        #endregion
    }
}
