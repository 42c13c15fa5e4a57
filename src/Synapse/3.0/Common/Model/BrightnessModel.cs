/*
 * Plain data holder for a brightness setting: whether it is enabled, its value and whether it
 * animates.
 */
namespace Ixtelin.Synapse3.Model
{
    public class BrightnessModel
    {
        public bool IsBrightnessEnabled { get; set; }
        public int BrightnessValue { get; set; }
        public bool IsAnimation { get; set; }
    }
}
