/*
 * A variable of the simulation: its type, its default and current value and the limits between
 * which both are edited, and for a Vector4 or Quaternion its four components. The current value
 * lives in the runtime too: PushCurrentValue hands it over and UpdateValueFromSDK reads it back.
 * Every change of a value hands its old value to the undo system.
 */
namespace LanroRen
{
	public class hkFloatVariable : hkNode
	{
		private double m_value;
		private double m_defaultValue;
		private double m_minValue;
		private double m_maxValue;
		private double[] m_defaultComponents = new double[4];
		private double[] m_currentComponents = new double[4];

		public hkVariableTypeEnum VariableType { get; set; }

		/// <summary>
		/// The current value.
		/// </summary>
		public double Value
		{
			get { return m_value; }
			set
			{
				double old = m_value;
				hkUndoSystem.RecordChange(delegate { m_value = old; });
				m_value = value;
			}
		}

		public double DefaultValue
		{
			get { return m_defaultValue; }
			set
			{
				double old = m_defaultValue;
				hkUndoSystem.RecordChange(delegate { m_defaultValue = old; });
				m_defaultValue = value;
			}
		}

		public double MinValue
		{
			get { return m_minValue; }
			set
			{
				double old = m_minValue;
				hkUndoSystem.RecordChange(delegate { m_minValue = old; });
				m_minValue = value;
			}
		}

		public double MaxValue
		{
			get { return m_maxValue; }
			set
			{
				double old = m_maxValue;
				hkUndoSystem.RecordChange(delegate { m_maxValue = old; });
				m_maxValue = value;
			}
		}

		/// <summary>
		/// The four components of a Vector4 or Quaternion default value; read and written as a
		/// copy.
		/// </summary>
		public double[] DefaultComponents
		{
			get { return (double[])m_defaultComponents.Clone(); }
			set
			{
				double[] old = m_defaultComponents;
				hkUndoSystem.RecordChange(delegate { m_defaultComponents = old; });
				m_defaultComponents = (double[])value.Clone();
			}
		}

		public double[] CurrentComponents
		{
			get { return (double[])m_currentComponents.Clone(); }
			set
			{
				double[] old = m_currentComponents;
				hkUndoSystem.RecordChange(delegate { m_currentComponents = old; });
				m_currentComponents = (double[])value.Clone();
			}
		}

		public float FloatValue
		{
			get { return (float)m_value; }
		}

		public bool BoolValue
		{
			get { return m_value != 0.0; }
		}

		/// <summary>
		/// The integer reads keep the variable's signedness, so a UINT8 200 reads as 200 and an
		/// INT8 200 as -56.
		/// </summary>
		public long Int8Value
		{
			get { return IsUnsigned ? (long)(byte)(long)m_value : (sbyte)(long)m_value; }
		}

		public long Int16Value
		{
			get { return IsUnsigned ? (long)(ushort)(long)m_value : (short)(long)m_value; }
		}

		public long Int32Value
		{
			get { return IsUnsigned ? (long)(uint)(long)m_value : (int)(long)m_value; }
		}

		private bool IsUnsigned
		{
			get
			{
				return VariableType == hkVariableTypeEnum.UINT8 || VariableType == hkVariableTypeEnum.UINT16
					|| VariableType == hkVariableTypeEnum.UINT32;
			}
		}

		/// <summary>
		/// Hands the current value to the runtime, then tells the referrers that the data changed.
		/// </summary>
		public void PushCurrentValue()
		{
			hkRuntimeSDK.SetValue(this, m_value, m_currentComponents);
			SendRefMessage("DataChange");
		}

		/// <summary>
		/// Reads the runtime's value; a variable the runtime does not hold keeps its own. This is
		/// no edit, so it is not recorded for undo.
		/// </summary>
		public void UpdateValueFromSDK()
		{
			double value;
			double[] components;
			if (hkRuntimeSDK.GetValue(this, out value, out components))
			{
				m_value = value;
				m_currentComponents = components;
			}
		}
	}
}
