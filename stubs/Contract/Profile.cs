// Stand-in for the device service (Contract.Common): a settings profile; the control uses none of its members.
namespace Contract.Common
{
    public class Profile
    {
    }
}
