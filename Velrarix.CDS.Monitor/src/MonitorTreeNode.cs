/*
 * A tree view node that also carries a replaceable message filter and a form reference, both
 * exposed as plain read/write properties.
 */
using System.Windows.Forms;

namespace Velrarix.CDS.Monitor
{
    public class MonitorTreeNode : TreeNode
    {
        private Form m_MdiChildWindow;
        private MessageFilter m_Filter;

        /// <summary>
        /// Unlike the labelled constructor, leaves the filter null as well as the form.
        /// </summary>
        public MonitorTreeNode()
            : base() { }

        public MonitorTreeNode(string label)
            : base(label)
        {
            m_MdiChildWindow = null;
            m_Filter = new MessageFilter();
        }

        public MessageFilter MessageFilter
        {
            get { return m_Filter; }
            set { m_Filter = value; }
        }

        public Form MdiChildWindow
        {
            get { return m_MdiChildWindow; }
            set { m_MdiChildWindow = value; }
        }
    }
}
