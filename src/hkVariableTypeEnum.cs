/*
 * The type of a variable. The panel names the types eVariableType*, the standard sub-editor by
 * their short names; each short name is the same value as its long one, and INVALID, a variable
 * with no usable type, is a value of its own.
 */
namespace LanroRen
{
	public enum hkVariableTypeEnum
	{
		eVariableTypeFloat,
		eVariableTypeBool,
		eVariableTypeInt32,
		eVariableTypeInt16,
		eVariableTypeInt8,
		eVariableTypeUint32,
		eVariableTypeUint16,
		eVariableTypeUint8,
		eVariableTypeObjectPtr,
		eVariableTypeVector4,
		eVariableTypeQuaternion,
		INVALID,

		FLOAT = eVariableTypeFloat,
		BOOL = eVariableTypeBool,
		INT32 = eVariableTypeInt32,
		INT16 = eVariableTypeInt16,
		INT8 = eVariableTypeInt8,
		UINT32 = eVariableTypeUint32,
		UINT16 = eVariableTypeUint16,
		UINT8 = eVariableTypeUint8
	}
}
