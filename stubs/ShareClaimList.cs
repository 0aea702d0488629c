// Stand-in for the host CAD application's share-claim-list wizard: a blank placeholder form, as
// the wizard's content is the host's own.
namespace AVEVA.Global.AddIn.UI.View
{
    using System.Windows.Forms;

    /// <summary>
    /// The share-claim-list wizard.
    /// </summary>
    public class ShareClaimList : Form
    {
        public ShareClaimList()
        {
            this.Text = "Share Claim List";
        }
    }
}
