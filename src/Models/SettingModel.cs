/*
 * Carries one da_setting row: a code and its value for a location.
 */
namespace IXDENIA.Models.Base
{
    public class SettingModel
    {
        public string LocationCd { get; set; }
        public string SettingCd { get; set; }
        public string SettingValue { get; set; }
    }
}
