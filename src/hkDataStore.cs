/*
 * The tool's global data state: the playback mode that the host's playback control sets, and the
 * dirty marks that tell the host which owners to save and which graphs changed.
 */
using System;

namespace LanroRen
{
	[Flags]
	public enum hkDirtyFlags
	{
		/// <summary>Values changed, so the files that hold them need saving.</summary>
		VALUES = 1,
		/// <summary>Something in the graph changed, for the objects that watch the graph.</summary>
		GRAPH = 2
	}

	public enum hkPlaybackControlModeEnum
	{
		ePlaybackControlModeStopped,
		ePlaybackControlModeRecordingSimulation
	}

	public static class hkDataStore
	{
		/// <summary>
		/// Set by the host's playback control; the tool starts not recording.
		/// </summary>
		public static hkPlaybackControlModeEnum ViewportState = hkPlaybackControlModeEnum.ePlaybackControlModeStopped;

		/// <summary>
		/// Sets the flags on every owner up the chain from the node, not on the node itself.
		/// </summary>
		public static void SetDirtyFlagsOnParents(hkNode node, hkDirtyFlags flags)
		{
			for (hkNode owner = node.Owner; owner != null; owner = owner.Owner)
			{
				owner.DirtyFlags |= flags;
			}
		}

		/// <summary>
		/// Marks the topmost owner, or the node itself when it has none.
		/// </summary>
		public static void MakeTopGraphDirty(hkNode node)
		{
			while (node.Owner != null)
			{
				node = node.Owner;
			}
			node.DirtyFlags |= hkDirtyFlags.GRAPH;
		}
	}
}
