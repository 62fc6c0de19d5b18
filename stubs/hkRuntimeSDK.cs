/*
 * Stand-in for the runtime SDK, the simulation that the tool edits and that is outside code not
 * here. It holds each variable's runtime value and four components: PushCurrentValue writes them,
 * UpdateValueFromSDK reads them, and Advance changes them as a running simulation would.
 */
using System.Collections.Generic;

namespace LanroRen
{
	public static class hkRuntimeSDK
	{
		private static Dictionary<object, double[]> m_values = new Dictionary<object, double[]>();

		/// <summary>
		/// Slot 0 holds the value, slots 1 to 4 the components.
		/// </summary>
		public static void SetValue(object variable, double value, double[] components)
		{
			double[] slots = new double[5];
			slots[0] = value;
			components.CopyTo(slots, 1);
			m_values[variable] = slots;
		}

		public static bool GetValue(object variable, out double value, out double[] components)
		{
			double[] slots;
			bool known = m_values.TryGetValue(variable, out slots);
			value = known ? slots[0] : 0.0;
			components = new double[4];
			if (known)
			{
				System.Array.Copy(slots, 1, components, 0, 4);
			}
			return known;
		}

		/// <summary>
		/// One simulation step: moves the value and each component of a variable the runtime
		/// holds by delta.
		/// </summary>
		public static void Advance(object variable, double delta)
		{
			double[] slots;
			if (m_values.TryGetValue(variable, out slots))
			{
				for (int i = 0; i < slots.Length; i++)
				{
					slots[i] += delta;
				}
			}
		}
	}
}
