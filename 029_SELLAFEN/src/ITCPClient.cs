/*
 * Internal setting model that can check its values with Validate and store them with Save.
 */
namespace SELLAFEN
{
    internal interface ITCPClient : ISettingModel
    {
        bool Validate();
        void Save();
    }
}
