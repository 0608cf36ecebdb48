/*
 * Defines two plain data holders whose properties only read and write private string fields, with
 * no checks or conversion. One pairs a node name with a node type; the other holds one month's
 * record of an ID, a month, two flux values and two sunspot values.
 */
using System.Windows;
using System.Windows.Controls;
using CookComputing.XmlRpc;
using System.Windows.Media.Effects;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// Internal, so only code in the same assembly can use it.
    /// </summary>
    internal class XmlNodeInfo
    {
        string m_cNodeName;
        string m_cNodeType;
        public string NodeName
        {
            get { return m_cNodeName; }
            set { m_cNodeName = value; }
        }
        public string NodeType
        {
            get { return m_cNodeType; }
            set { m_cNodeType = value; }
        }
    }
    /// <summary>
    /// Every value is kept as text, so callers must parse numbers themselves; unset properties
    /// return null.
    /// </summary>
    public class MonthlySolarCycleDataMember
    {
        private string m_strID;
        private string m_strMonth;
        private string m_strFlux1;
        private string m_strFlux2;
        private string m_strSunspot1;
        private string m_strSunspot2;
        public string ID
        {
            get { return m_strID; }
            set { m_strID = value; }
        }
        public string Month
        {
            get { return m_strMonth; }
            set { m_strMonth = value; }
        }
        public string Flux1
        {
            get { return m_strFlux1; }
            set { m_strFlux1 = value; }
        }
        public string Flux2
        {
            get { return m_strFlux2; }
            set { m_strFlux2 = value; }
        }
        public string Sunspot1
        {
            get { return m_strSunspot1; }
            set { m_strSunspot1 = value; }
        }
        public string Sunspot2
        {
            get { return m_strSunspot2; }
            set { m_strSunspot2 = value; }
        }
    }
}
