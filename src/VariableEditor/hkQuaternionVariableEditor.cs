/*
 * Edits a Quaternion variable's four components. A rotation's quaternion has unit length, so
 * each component lies within -1..1; otherwise it is the Vector4 editor.
 */
namespace LanroRen.VariableEditor
{
    public class hkQuaternionVariableEditor : hkVector4VariableEditor
    {
        protected override void GetComponentLimits( hkFloatVariable var, out double min, out double max )
        {
            min = -1.0;
            max = 1.0;
        }
    }
}
