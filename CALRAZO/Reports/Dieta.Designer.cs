namespace CALRAZO.Reports {
    
    
    /// <summary>
    /// Summary description for Dieta
    /// </summary>
    public partial class Dieta : DevExpress.XtraReports.UI.XtraReport {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRTable detailTable;
        private DevExpress.XtraReports.UI.XRTableRow detailTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell dietaGrupoDescricao;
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
        private DevExpress.XtraReports.UI.XRTable table1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableRow customerNameRow;
        private DevExpress.XtraReports.UI.XRTableRow tableRow3;
        private DevExpress.XtraReports.UI.XRTableCell billToLabel;
        private DevExpress.XtraReports.UI.XRTableCell clienteNome;
        private DevExpress.XtraReports.UI.XRTableCell tableCell4;
        private DevExpress.XtraReports.UI.XRTableRow tableRow1;
        private DevExpress.XtraReports.UI.XRTableCell tableCell1;
        private DevExpress.XtraReports.UI.XRTableCell tableCell2;
        private DevExpress.XtraReports.UI.XRTableCell tableCell3;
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

        #region Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.ReportInitializer resources = new DevExpress.XtraReports.ReportInitializer(this, "CALRAZO.Reports.Dieta.repx");
            this.Detail = resources.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail");
            this.TopMargin = resources.GetControl<DevExpress.XtraReports.UI.TopMarginBand>("TopMargin");
            this.BottomMargin = resources.GetControl<DevExpress.XtraReports.UI.BottomMarginBand>("BottomMargin");
            this.DetailReport = resources.GetControl<DevExpress.XtraReports.UI.DetailReportBand>("DetailReport");
            this.ReportHeader = resources.GetControl<DevExpress.XtraReports.UI.ReportHeaderBand>("ReportHeader");
            this.detailTable = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("detailTable");
            this.detailTableRow1 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("detailTableRow1");
            this.dietaGrupoDescricao = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("dietaGrupoDescricao");
            this.invoiceInfoTable = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("invoiceInfoTable");
            this.vendorLogo = resources.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("vendorLogo");
            this.invoiceInfoTableRow1 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("invoiceInfoTableRow1");
            this.xrTableCell2 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("xrTableCell2");
            this.pageInfo1 = resources.GetControl<DevExpress.XtraReports.UI.XRPageInfo>("pageInfo1");
            this.line1 = resources.GetControl<DevExpress.XtraReports.UI.XRLine>("line1");
            this.vendorTable = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("vendorTable");
            this.vendorLogo2 = resources.GetControl<DevExpress.XtraReports.UI.XRPictureBox>("vendorLogo2");
            this.vendorTableRow1 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("vendorTableRow1");
            this.vendorTableRow2 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("vendorTableRow2");
            this.tableRow2 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow2");
            this.vendorName = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("vendorName");
            this.vendorAddress = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("vendorAddress");
            this.tableCell9 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell9");
            this.Detail1 = resources.GetControl<DevExpress.XtraReports.UI.DetailBand>("Detail1");
            this.label3 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label3");
            this.label2 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label2");
            this.label1 = resources.GetControl<DevExpress.XtraReports.UI.XRLabel>("label1");
            this.customerTable = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("customerTable");
            this.table1 = resources.GetControl<DevExpress.XtraReports.UI.XRTable>("table1");
            this.xrTableRow9 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("xrTableRow9");
            this.customerNameRow = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("customerNameRow");
            this.tableRow3 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow3");
            this.billToLabel = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("billToLabel");
            this.clienteNome = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("clienteNome");
            this.tableCell4 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell4");
            this.tableRow1 = resources.GetControl<DevExpress.XtraReports.UI.XRTableRow>("tableRow1");
            this.tableCell1 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell1");
            this.tableCell2 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell2");
            this.tableCell3 = resources.GetControl<DevExpress.XtraReports.UI.XRTableCell>("tableCell3");
            this.jsonDataSource2 = resources.GetDataSource<DevExpress.DataAccess.Json.JsonDataSource>("jsonDataSource2");
            this.Title = resources.GetStyle("Title");
            this.GroupCaption1 = resources.GetStyle("GroupCaption1");
            this.GroupData1 = resources.GetStyle("GroupData1");
            this.GroupCaption2 = resources.GetStyle("GroupCaption2");
            this.GroupData2 = resources.GetStyle("GroupData2");
            this.DetailCaption2 = resources.GetStyle("DetailCaption2");
            this.DetailData2 = resources.GetStyle("DetailData2");
            this.GroupFooterBackground3 = resources.GetStyle("GroupFooterBackground3");
            this.DetailData3_Odd = resources.GetStyle("DetailData3_Odd");
            this.PageInfo = resources.GetStyle("PageInfo");
            this.baseControlStyle = resources.GetStyle("baseControlStyle");
            this.evenDetailStyle = resources.GetStyle("evenDetailStyle");
            this.oddDetailStyle = resources.GetStyle("oddDetailStyle");
        }

        #endregion
    }
}
