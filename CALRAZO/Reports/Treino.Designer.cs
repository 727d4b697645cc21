using System.ComponentModel;
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess.Json;
namespace CALRAZO.Reports
{
    public class Treino : DevExpress.XtraReports.UI.XtraReport
    {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRTable detailTable;
        private DevExpress.XtraReports.UI.XRTableRow detailTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell TreinoGrupoDescricao;
        private DevExpress.XtraReports.UI.XRTable invoiceInfoTable;
        private DevExpress.XtraReports.UI.XRPictureBox vendorLogo;
        private DevExpress.XtraReports.UI.XRTableRow invoiceInfoTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRPageInfo pageInfo1;
        private DevExpress.XtraReports.UI.XRLine line1;
        private DevExpress.XtraReports.UI.XRTable vendorTable;
        private DevExpress.XtraReports.UI.XRPictureBox vendorLogo2;
        private DevExpress.XtraReports.UI.XRTableRow vendorTableRow1;
        private DevExpress.XtraReports.UI.XRTableRow vendorTableRow2;
        private DevExpress.XtraReports.UI.XRTableRow tableRow2;
        private DevExpress.XtraReports.UI.XRTableCell vendorName;
        private DevExpress.XtraReports.UI.XRTableCell vendorAddress;
        private DevExpress.XtraReports.UI.XRTableCell tableCell9;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel label3;
        private DevExpress.XtraReports.UI.XRLabel label2;
        private DevExpress.XtraReports.UI.XRLabel label1;
        private DevExpress.DataAccess.Json.JsonDataSource jsonDataSource2;
        private DevExpress.XtraReports.UI.XRTable customerTable;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableRow customerNameRow;
        private DevExpress.XtraReports.UI.XRTableCell billToLabel;
        private DevExpress.XtraReports.UI.XRTableCell clienteNome;
        private DevExpress.XtraReports.UI.XRControlStyle Title;
        private DevExpress.XtraReports.UI.XRControlStyle GroupCaption1;
        private DevExpress.XtraReports.UI.XRControlStyle GroupData1;
        private DevExpress.XtraReports.UI.XRControlStyle GroupCaption2;
        private DevExpress.XtraReports.UI.XRControlStyle GroupData2;
        private DevExpress.XtraReports.UI.XRControlStyle DetailCaption2;
        private DevExpress.XtraReports.UI.XRControlStyle DetailData2;
        private DevExpress.XtraReports.UI.XRControlStyle GroupFooterBackground3;
        private DevExpress.XtraReports.UI.XRControlStyle DetailData3_Odd;
        private DevExpress.XtraReports.UI.XRControlStyle PageInfo;
        private DevExpress.XtraReports.UI.XRControlStyle baseControlStyle;
        private DevExpress.XtraReports.UI.XRControlStyle evenDetailStyle;
        private DevExpress.XtraReports.UI.XRControlStyle oddDetailStyle;
        private DevExpress.XtraReports.UI.XRTableRow tableRow1;
        private DevExpress.XtraReports.UI.XRTableCell tableCell1;

        public Treino(
            string Logo
        )
        {
            InitializeComponent();

            vendorLogo.ImageUrl = Logo;
            vendorLogo2.ImageUrl = Logo;
        }

        #region Designer generated code

        // NOTE: The following procedure is required by the Report Designer
        // It can be modified using the Report Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer x = new DevExpress.XtraReports.ReportInitializer(this, "CALRAZO.Reports.Treino.repx");
            this.Detail = x.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.TopMargin = x.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = x.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.DetailReport = x.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.ReportHeader = x.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.detailTable = x.GetControl<DevExpress.XtraReports.UI.XRTable>("detailTable");
            this.detailTableRow1 = x.GetControl<DevExpress.XtraReports.UI.XRTableRow>("detailTableRow1");
            this.TreinoGrupoDescricao = x.GetControl<DevExpress.XtraReports.UI.XRTableCell>("TreinoGrupoDescricao");
            this.invoiceInfoTable = x.GetControl<DevExpress.XtraReports.UI.XRTable>("invoiceInfoTable");
            this.vendorLogo = x.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("vendorLogo");
            this.invoiceInfoTableRow1 = x.GetControl<DevExpress.XtraReports.UI.XRTableRow>("invoiceInfoTableRow1");
            this.xrTableCell2 = x.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.pageInfo1 = x.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("pageInfo1");
            this.line1 = x.GetControl<DevExpress.XtraReports.UI.XRLine>("line1");
            this.vendorTable = x.GetControl<DevExpress.XtraReports.UI.XRTable>("vendorTable");
            this.vendorLogo2 = x.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("vendorLogo2");
            this.vendorTableRow1 = x.GetControl<DevExpress.XtraReports.UI.XRTableRow>("vendorTableRow1");
            this.vendorTableRow2 = x.GetControl<DevExpress.XtraReports.UI.XRTableRow>("vendorTableRow2");
            this.tableRow2 = x.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow2");
            this.vendorName = x.GetControl<DevExpress.XtraReports.UI.XRTableCell>("vendorName");
            this.vendorAddress = x.GetControl<DevExpress.XtraReports.UI.XRTableCell>("vendorAddress");
            this.tableCell9 = x.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell9");
            this.Detail1 = x.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.label3 = x.GetControl<DevExpress.XtraReports.UI.XRLabel>("label3");
            this.label2 = x.GetControl<DevExpress.XtraReports.UI.XRLabel>("label2");
            this.label1 = x.GetControl<DevExpress.XtraReports.UI.XRLabel>("label1");
            this.customerTable = x.GetControl<DevExpress.XtraReports.UI.XRTable>("customerTable");
            this.xrTableRow9 = x.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            this.customerNameRow = x.GetControl<DevExpress.XtraReports.UI.XRTableRow>("customerNameRow");
            this.billToLabel = x.GetControl<DevExpress.XtraReports.UI.XRTableCell>("billToLabel");
            this.clienteNome = x.GetControl<DevExpress.XtraReports.UI.XRTableCell>("clienteNome");
            this.tableRow1 = x.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow1");
            this.tableCell1 = x.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell1");
            this.jsonDataSource2 = x.GetDataSource<DevExpress.DataAccess.Json.JsonDataSource>("jsonDataSource2");

            this.Title = x.GetStyle("Title");
            this.GroupCaption1 = x.GetStyle("GroupCaption1");
            this.GroupData1 = x.GetStyle("GroupData1");
            this.GroupCaption2 = x.GetStyle("GroupCaption2");
            this.GroupData2 = x.GetStyle("GroupData2");
            this.DetailCaption2 = x.GetStyle("DetailCaption2");
            this.DetailData2 = x.GetStyle("DetailData2");
            this.GroupFooterBackground3 = x.GetStyle("GroupFooterBackground3");
            this.DetailData3_Odd = x.GetStyle("DetailData3_Odd");
            this.PageInfo = x.GetStyle("PageInfo");
            this.baseControlStyle = x.GetStyle("baseControlStyle");
            this.evenDetailStyle = x.GetStyle("evenDetailStyle");
            this.oddDetailStyle = x.GetStyle("oddDetailStyle");
        }


        #endregion
    }
}
