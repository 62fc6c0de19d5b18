/*
 * The tool's undo history. Changes made between BeginCollecting and EndCollecting while recording
 * is enabled form one labelled step; Undo restores the values of the newest step. Each change
 * hands in the action that puts its old value back.
 */
using System;
using System.Collections.Generic;

namespace LanroRen
{
	public static class hkUndoSystem
	{
		private class hkUndoStep
		{
			public string Label;
			public List<Action> Restores = new List<Action>();
		}

		private static bool m_enabled = true;
		private static hkUndoStep m_collecting = null;
		private static Stack<hkUndoStep> m_steps = new Stack<hkUndoStep>();

		/// <summary>
		/// Returns the previous state, so a caller can put it back.
		/// </summary>
		public static bool Enable(bool enable)
		{
			bool previous = m_enabled;
			m_enabled = enable;
			return previous;
		}

		public static void BeginCollecting(string label)
		{
			m_collecting = new hkUndoStep();
			m_collecting.Label = label;
		}

		/// <summary>
		/// A collection that gathered no change leaves no step.
		/// </summary>
		public static void EndCollecting()
		{
			if (m_collecting != null && m_collecting.Restores.Count > 0)
			{
				m_steps.Push(m_collecting);
			}
			m_collecting = null;
		}

		/// <summary>
		/// Kept only while enabled and collecting.
		/// </summary>
		public static void RecordChange(Action restore)
		{
			if (m_enabled && m_collecting != null)
			{
				m_collecting.Restores.Add(restore);
			}
		}

		/// <summary>
		/// The label of the step that Undo would restore, or null when there is none.
		/// </summary>
		public static string UndoLabel
		{
			get { return (m_steps.Count > 0) ? m_steps.Peek().Label : null; }
		}

		/// <summary>
		/// Restores in reverse order, so a value changed twice in one step gets its first old
		/// value back. Returns false when there is nothing to undo.
		/// </summary>
		public static bool Undo()
		{
			if (m_steps.Count == 0)
			{
				return false;
			}
			List<Action> restores = m_steps.Pop().Restores;
			for (int i = restores.Count - 1; i >= 0; i--)
			{
				restores[i]();
			}
			return true;
		}
	}
}
