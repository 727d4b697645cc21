/*
 * Creates the report from its designer layout, then points both logo pictures at the URL given to
 * the constructor.
 */
namespace CALRAZO.Reports {
    using DevExpress.XtraReports;
    
    /// <summary>
    /// Summary description for Dieta
    /// </summary>
    public partial class Dieta : DevExpress.XtraReports.UI.XtraReport {
        public Dieta(string Logo) {
            InitializeComponent();
            vendorLogo.ImageUrl = Logo;
            vendorLogo2.ImageUrl = Logo;
        }
    }
}
