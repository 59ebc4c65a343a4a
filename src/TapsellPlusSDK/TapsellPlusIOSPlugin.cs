/*
 * An iOS plugin class that adds nothing to its TapsellPlusPlugin base.
 */
namespace TapsellPlusSDK
{
    public class TapsellPlusIOSPlugin : TapsellPlusPlugin
    {
        public TapsellPlusIOSPlugin() : base()
        {
        }
    }
}
