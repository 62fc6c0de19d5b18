/*
 * The base of the tool's scratch-pad panels. A panel takes one node type; the host hands it a
 * node through SetNode, and the base keeps the reference, shows the node's name in the scratch
 * pad bar and runs the panel's populate callback. The node's name changes come back through
 * OnRefMessage, which repopulates through the populateDataDirty callback.
 */
using System;
using System.Windows.Forms;

namespace LanroRen
{
	public delegate void Callback();

	public class hkScratchPadBase : UserControl
	{
		#region Member data
		protected hkNodeRef m_nodeRef;
		/// <summary>
		/// True while the populateDataDirty callback runs for a name change.
		/// </summary>
		protected bool m_nameDirty = false;
		private Type m_nodeType;
		private hkScratchPadBar m_scratchPadBar;
		private Callback m_populate;
		private Callback m_populateDataDirty;
		#endregion

		public hkScratchPadBase()
		{
			m_nodeRef = new hkNodeRef(this);
		}

		protected void Init(Type nodeType, hkScratchPadBar bar, Callback populate, Callback populateDataDirty)
		{
			m_nodeType = nodeType;
			m_scratchPadBar = bar;
			m_populate = populate;
			m_populateDataDirty = populateDataDirty;
		}

		/// <summary>
		/// Shows the node when it is of the panel's node type; anything else leaves the panel as
		/// it was.
		/// </summary>
		public void SetNode(object node)
		{
			if (!m_nodeType.IsInstanceOfType(node))
			{
				return;
			}
			m_nodeRef.Node = (hkNode)node;
			m_scratchPadBar.NodeName = m_nodeRef.Node.Name;
			m_populate();
		}

		public virtual object OnRefMessage(object sender, hkRefMessage msg)
		{
			if (msg.Message == "NameChange" && msg.Distance == 1)
			{
				m_nameDirty = true;
				m_scratchPadBar.NodeName = ((hkNode)sender).Name;
				m_populateDataDirty();
				m_nameDirty = false;
			}
			return null;
		}

		/// <summary>
		/// The host's messages, such as the playback control's; the base handles none.
		/// </summary>
		public virtual object OnMessage(object sender, string message, object parm1, object parm2, object parm3)
		{
			return null;
		}
	}
}
