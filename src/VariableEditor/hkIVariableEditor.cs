/*
 * What hkVariableEditor asks of each of its sub-editors.
 */
namespace LanroRen.VariableEditor
{
    public interface hkIVariableEditor
    {
        /// <summary>
        /// Loads the variable into the editor without writing back to it.
        /// </summary>
        void Init( hkFloatVariable var );
        void RedisplayCurrentValue();
        void EnableCurrentValue();
        void DisableCurrentValue();
        void PopulateCurrentFromDefaultValue();
        void RefreshCurrentValueFromSDK();
    }
}
