/*
 * A node of the tool's data: it has a name, an owner up the chain that is saved to file, the
 * dirty flags that tell the host what to save, and the references that panels hold on it. A node
 * tells its referrers about its own changes by ref messages of Distance 1.
 */
using System.Collections.Generic;

namespace LanroRen
{
	public class hkNode
	{
		private string m_name = "";
		internal List<hkNodeRef> m_refs = new List<hkNodeRef>();

		/// <summary>
		/// The node that owns this one, or null at the top of the chain.
		/// </summary>
		public hkNode Owner { get; set; }

		public hkDirtyFlags DirtyFlags { get; set; }

		/// <summary>
		/// A new name is sent to the referrers as "NameChange".
		/// </summary>
		public string Name
		{
			get { return m_name; }
			set
			{
				m_name = value;
				SendRefMessage("NameChange");
			}
		}

		/// <summary>
		/// The list is copied first, since a referrer may drop its reference while it handles the
		/// message.
		/// </summary>
		public void SendRefMessage(string message)
		{
			foreach (hkNodeRef nodeRef in m_refs.ToArray())
			{
				nodeRef.Referrer.OnRefMessage(this, new hkRefMessage(message, 1));
			}
		}
	}

	public class hkRefMessage
	{
		public hkRefMessage(string message, int distance)
		{
			Message = message;
			Distance = distance;
		}

		public string Message { get; private set; }

		/// <summary>
		/// How far along the reference chain the change lies; 1 is the referenced node itself.
		/// </summary>
		public int Distance { get; private set; }
	}

	/// <summary>
	/// A panel's reference to the node it shows. While a node is set, the node's ref messages
	/// reach the referrer's OnRefMessage.
	/// </summary>
	public class hkNodeRef
	{
		private hkNode m_node;

		public hkNodeRef(hkScratchPadBase referrer)
		{
			Referrer = referrer;
		}

		public hkScratchPadBase Referrer { get; private set; }

		public hkNode Node
		{
			get { return m_node; }
			set
			{
				if (m_node != null)
				{
					m_node.m_refs.Remove(this);
				}
				m_node = value;
				if (m_node != null)
				{
					m_node.m_refs.Add(this);
				}
			}
		}

		/// <summary>
		/// This reference holds one node, so every distance yields that node, or null when none
		/// is set.
		/// </summary>
		public object QuickDeref(int distance)
		{
			return m_node;
		}
	}
}
