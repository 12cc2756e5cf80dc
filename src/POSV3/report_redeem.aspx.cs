/*
 * Builds a redeem report as one HTML table string, either shown in a label or sent to an Excel
 * export helper. On each request Page_Load opens the shared MySQL connection, sets the labels and
 * registers script to fill the date dropdowns, and restores the posted date choices; the filter
 * dropdowns are bound on first load only. The OK and export handlers both call getCostProductData,
 * which turns the chosen radio button and date fields into a start/end date string. It then loads
 * the product groups and the grouped redeem rows from getDataReport, and hands both tables to
 * createRedeemReport. That method renders one section per product group, with group and grand
 * totals.
 */
namespace POSMySQL
{
    using ClsUtils;
    using MySql.Data.MySqlClient;
    using POSMySQL.POSControl;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// ASP.NET page code-behind; the protected controls are the ones declared in the markup, and
    /// the public string fields are readable from it.
    /// </summary>
    public class Report_Redeem : Page, IRequiresSessionState
    {
        protected Button bntOK;
        protected Label Label1;
        protected Label Label2;
        protected Label Label3;
        protected Label Label4;
        protected Label lbTable;
        /// <summary>
        /// Replaced in Page_Load by the connection from EstablishConnection; every query on the
        /// page runs through this field, so it must be set before any handler runs.
        /// </summary>
        private MySqlConnection objConn = new MySqlConnection();
        private CDBUtil objDB = new CDBUtil();
        protected UpdateProgress PageUpdateProgress;
        public string script = "";
        public string optionsql = "";
        private int selMonth;
        private int selYear;
        public string scriptSetDate = "";
        /// <summary>
        /// Used both in the information_schema existence check and as the table joined for
        /// per-product cost, so renaming it changes both places at once.
        /// </summary>
        private string CostTableProduct = "CostTableProductTmp";
        public DateTime tempDateS = new DateTime();
        public DateTime tempDateE = new DateTime();
        protected RadioButton rd1;
        protected RadioButton rd2;
        protected RadioButton rd3;
        protected DropDownList DdlMaterial;
        protected DropDownList DdlProductlevel;
        protected LinkButton expotExcel;
        private Utils util = new Utils();
        protected UpdatePanel updatePanelOK;
        protected UpdatePanel updateGrid;
        /// <summary>
        /// Inline CSS colours put into the generated HTML, so they also shape the Excel export,
        /// which receives the same markup.
        /// </summary>
        public string columnHeaderColor = "#507093";
        public string summaryColor = "#EBEBEB";

        /// <summary>
        /// Puts the generated report HTML into lbTable; an exception that escapes
        /// getCostProductData leaves its message in the label instead.
        /// </summary>
        protected void bntOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.lbTable.Text = this.getCostProductData();
            }
            catch (Exception exception)
            {
                this.lbTable.Text = exception.Message;
            }
        }

        /// <summary>
        /// Turns a year into a dropdown selectedIndex relative to the current year: the current
        /// year gives 8, the year before gives 7, and the year after gives 9.
        /// </summary>
        private int calSetDate(int year)
        {
            return (8 + (year - DateTime.Now.Year));
        }

        /// <summary>
        /// Parses as Int16, so any value outside -32768..32767, any non-numeric text or a null
        /// argument gives 0 rather than an exception; for example "40000" returns 0.
        /// </summary>
        public int ConvertNumber(object TestValue)
        {
            try
            {
                return Convert.ToInt16(TestValue.ToString());
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Renders the table from rs (grouped redeem rows) and rsCat (product groups). For each
        /// group it picks out the rows whose ProductID belongs to that group and writes a header,
        /// detail rows and a group summary. It adds a grand total row if rs has any rows. On
        /// exception it returns the HTML built so far and puts the message in lbTable.
        /// </summary>
        private string createRedeemReport(DataTable rs, DataTable rsCat)
        {
            string html = "";
            // LangID 2 selects the built-in second-language text throughout; any other value uses
            // English.
            int langID = Convert.ToInt32(this.Session["LangID"]);
            try
            {
                string reportTitle = "";
                string groupName = "";
                string noDataText = "No data.";
                string filterExpression = "";
                string productIDList = "";
                decimal groupAmount = 0M;
                decimal groupCost = 0M;
                decimal totalAmount = 0M;
                decimal totalCost = 0M;
                int groupCount = 0;
                DataRow[] groupRows = null;
                // Returns 1 when the cost table exists in the schema named by the DBServer
                // setting, else 0; this repeats the check in getDataReport so both agree on
                // whether a TotalCostProduct column exists.
                string sql = "SELECT CASE WHEN EXISTS((SELECT * FROM information_schema.tables WHERE table_schema = '" + WebConfigurationManager.AppSettings["DBServer"] + "' AND table_name = '" + this.CostTableProduct + "')) THEN 1 ELSE 0 END AS chkTableCost";
                DataTable costTableCheck = this.objDB.List(sql, this.objConn);
                html = html + "<table class='text' cellspacing='0' align='Left' border='1' style='border-collapse:collapse;'>";
                html = html + "<tbody>";
                // Rows whose product is in none of the listed groups are never rendered and never
                // reach totalAmount or totalCost.
                for (int i = 0; i < rsCat.Rows.Count; i++)
                {
                    reportTitle = "";
                    // A group with no departments or no products yields an empty list and is
                    // skipped without any output.
                    productIDList = this.foundProductIDByCategoryID(rsCat.Rows[i]["ProductGroupID"].ToString());
                    if (productIDList != "")
                    {
                        filterExpression = "ProductID in(" + productIDList + ")";
                        // DataTable.Select filters in memory; a list of "10,11" gives the filter
                        // "ProductID in(10,11)".
                        groupRows = rs.Select(filterExpression);
                        // Groups with no matching redeem rows produce no section; when rs itself
                        // is empty every group is skipped, so the table holds only the grand total
                        // row, and that too is left out for an empty rs.
                        if (groupRows.GetUpperBound(0) >= 0)
                        {
                            groupCount++;
                            // groupCount counts groups that produced output, so the report title
                            // appears only in the first rendered section; later sections get an
                            // empty title cell.
                            if (groupCount == 1)
                            {
                                if (langID == 2)
                                {
                                    reportTitle = "รายงานยอด Redeem";
                                }
                                else
                                {
                                    reportTitle = "Redeem Summary Report";
                                }
                            }
                            groupName = HttpUtility.HtmlEncode(rsCat.Rows[i]["ProductGroupName"].ToString());
                            if (rs.Rows.Count == 0)
                            {
                                groupName = "";
                            }
                            html = html + "<tr>";
                            // The spans 5 + 2 + 2 add up to the nine data columns used by the
                            // detail and summary rows.
                            html = html + "<th colspan='5' align='left' >" + reportTitle + "</th>";
                            html = html + "<th colspan='2' align='left' style='background-color:" + this.summaryColor + ";font-weight:bold;height: 40px;'>" + groupName + "</th>";
                            html = html + "<th colspan='2' align='left' >&nbsp;</th>";
                            html = html + "</tr>";
                            html = html + "<tr class='smallTdHeader' style='min-width:980px;color:White;background-color:" + this.columnHeaderColor + ";font-weight:bold;height: 40px;'>";
                            if (langID == 2)
                            {
                                html = html + "<th align='center' style='min-width:150px;'>สาขา</th>";
                                html = html + "<th align='center' style='min-width:80px;'>วัน เดือน ปี</th>";
                                html = html + "<th align='center' style='min-width:100px;'>เลขที่สมาชิก</th>";
                                html = html + "<th align='center' style='min-width:150px;'>ชื่อสมาชิก</th>";
                                html = html + "<th align='center' style='min-width:60px;'>แต้ม Redeem</th>";
                                html = html + "<th align='center' style='min-width:100px;'>รหัสสินค้า</th>";
                                html = html + "<th align='center' style='min-width:150px;'>ประเภทสินค้า</th>";
                                html = html + "<th align='center' style='min-width:60px;'>ปริมาณ</th>";
                                html = html + "<th align='center' style='min-width:150px;'>ต้นทุน</th>";
                            }
                            else
                            {
                                html = html + "<th align='center' style='min-width:150px;'>Shop</th>";
                                html = html + "<th align='center' style='min-width:80px;'>Date</th>";
                                html = html + "<th align='center' style='min-width:100px;'>Member Code</th>";
                                html = html + "<th align='center' style='min-width:150px;'>Member Name</th>";
                                html = html + "<th align='center' style='min-width:60px;'>Redeem Point</th>";
                                html = html + "<th align='center' style='min-width:100px;'>Product Code</th>";
                                html = html + "<th align='center' style='min-width:150px;'>Product Type</th>";
                                html = html + "<th align='center' style='min-width:60px;'>QTY</th>";
                                html = html + "<th align='center' style='min-width:150px;'>Cost</th>";
                            }
                            html = html + "</tr>";
                            if (rs.Rows.Count == 0)
                            {
                                html = html + "<tr style='min-width:980px;height: 23px;'>";
                                html = html + "<td colspan='9' align='center'>" + noDataText + "</td>";
                                html = html + "</tr>";
                                break;
                            }
                            // Group sums restart for each section, while totalAmount and totalCost
                            // keep accumulating across all sections for the grand total.
                            groupAmount = 0M;
                            groupCost = 0M;
                            if (groupRows.GetUpperBound(0) >= 0)
                            {
                                for (int j = 0; j < groupRows.Length; j++)
                                {
                                    // An empty Amount (a DBNull value rendered as "") adds nothing
                                    // to either sum and is shown as 0 in its cell.
                                    if (groupRows[j]["Amount"].ToString() != "")
                                    {
                                        groupAmount += Convert.ToDecimal(groupRows[j]["Amount"]);
                                        totalAmount += Convert.ToDecimal(groupRows[j]["Amount"]);
                                    }
                                    // TotalCostProduct is read only under the same condition that
                                    // made getDataReport select it; reading it otherwise would
                                    // fail because the column would not exist in rs.
                                    if (!this.rd3.Checked && (costTableCheck.Rows[0]["chkTableCost"].ToString() != "0"))
                                    {
                                        if (groupRows[j]["TotalCostProduct"].ToString() != "")
                                        {
                                            groupCost += Convert.ToDecimal(groupRows[j]["TotalCostProduct"]);
                                            totalCost += Convert.ToDecimal(groupRows[j]["TotalCostProduct"]);
                                        }
                                    }
                                    html = html + "<tr style='min-width:980px;height: 23px;'>";
                                    html = html + "<td align='left'>" + HttpUtility.HtmlEncode(groupRows[j]["ProductLevelName"].ToString()) + "</td>";
                                    // Invariant culture with "d-MMM-yy" gives day without padding,
                                    // English month abbreviation and two-digit year, e.g. day 5 of
                                    // March prints as 5-Mar followed by the year's last two
                                    // digits.
                                    html = html + "<td align='left'>" + Convert.ToDateTime(groupRows[j]["RedeemDate"]).ToString("d-MMM-yy", CultureInfo.InvariantCulture) + "</td>";
                                    html = html + "<td align='left'>" + HttpUtility.HtmlEncode(groupRows[j]["MemberCode"].ToString()) + "</td>";
                                    html = html + "<td align='left'>" + HttpUtility.HtmlEncode(groupRows[j]["MemberName"].ToString()) + "</td>";
                                    // "{0:0}" rounds to a whole number with no thousands
                                    // separator, so 12.6 points prints as 13.
                                    html = html + "<td align='right'>" + string.Format("{0:0}", Convert.ToDecimal(groupRows[j]["TotalPoint"])) + "</td>";
                                    html = html + "<td align='left'>" + HttpUtility.HtmlEncode(groupRows[j]["ProductCode"].ToString()) + "</td>";
                                    html = html + "<td align='left'>" + HttpUtility.HtmlEncode(groupRows[j]["ProductName"].ToString()) + "</td>";
                                    if (groupRows[j]["Amount"].ToString() != "")
                                    {
                                        html = html + "<td align='right'>" + string.Format("{0:0}", Convert.ToDecimal(groupRows[j]["Amount"])) + "</td>";
                                    }
                                    else
                                    {
                                        html = html + "<td align='right'>0</td>";
                                    }
                                    // When cost is not selected (period mode, or no cost table)
                                    // the cost cell shows "-", but the group and grand summaries
                                    // still print 0.00 for cost.
                                    if (!this.rd3.Checked && (costTableCheck.Rows[0]["chkTableCost"].ToString() != "0"))
                                    {
                                        if (groupRows[j]["TotalCostProduct"].ToString() != "")
                                        {
                                            // "#,##0.00" adds thousands separators and two
                                            // decimals, so 1234.5 prints as 1,234.50.
                                            html = html + "<td align='right'>" + string.Format("{0:#,##0.00}", Convert.ToDecimal(groupRows[j]["TotalCostProduct"])) + "</td>";
                                        }
                                        else
                                        {
                                            html = html + "<td align='right'>0.00</td>";
                                        }
                                    }
                                    else
                                    {
                                        html = html + "<td align='center'>-</td>";
                                    }
                                    html = html + "</tr>";
                                }
                                // Seven spanned label cells plus quantity and cost cells keep the
                                // summary row aligned to the nine columns.
                                html = html + "<tr style='min-width:980px;height: 23px;background-color:" + this.summaryColor + ";font-weight:bold;'>";
                                if (langID == 2)
                                {
                                    html = html + "<td align='right' colspan='7'>ยอดรวม</td>";
                                }
                                else
                                {
                                    html = html + "<td align='right' colspan='7'>Summary</td>";
                                }
                                // Unlike detail rows, summaries use "#,##0" with separators, so a
                                // quantity of 1234 shows as 1,234.
                                html = html + "<td align='right'>" + string.Format("{0:#,##0}", groupAmount) + "</td>";
                                html = html + "<td align='right'>" + string.Format("{0:#,##0.00}", groupCost) + "</td>";
                                html = html + "</tr>";
                            }
                            else
                            {
                                html = html + "<tr style='min-width:980px;height: 23px;'>";
                                html = html + "<td colspan='9' align='center'>" + noDataText + "</td>";
                                html = html + "</tr>";
                            }
                        }
                    }
                }
                // The grand total sums only rows that fell into a rendered group, across every
                // section.
                if (rs.Rows.Count != 0)
                {
                    html = html + "<tr style='min-width:980px;height: 23px;background-color:" + this.summaryColor + ";font-weight:bold;'>";
                    if (langID == 2)
                    {
                        html = html + "<td align='right' colspan='7'>ยอดรวมทั้งสิ้น</td>";
                    }
                    else
                    {
                        html = html + "<td align='right' colspan='7'>Summary Total</td>";
                    }
                    html = html + "<td align='right'>" + string.Format("{0:#,##0}", totalAmount) + "</td>";
                    html = html + "<td align='right'>" + string.Format("{0:#,##0.00}", totalCost) + "</td>";
                    html = html + "</tr>";
                }
                html = html + "</tbody>";
                html = html + "</table>";
            }
            catch (Exception exception)
            {
                // The partial HTML may lack its closing tbody and table tags when an exception
                // stops the build midway.
                this.lbTable.Text = exception.Message;
            }
            return html;
        }

        /// <summary>
        /// Builds the same HTML as the on-screen report and hands it to Utils.exportToExcel under a
        /// time-stamped .xls name.
        /// </summary>
        protected void expotExcel_Click(object sender, EventArgs e)
        {
            string costProductData = this.getCostProductData();
            // "hh" is the 12-hour clock, so files made at the same clock time in the morning and
            // the afternoon get the same name.
            this.util.exportToExcel(costProductData, "Redeem_Report_" + string.Format("{0:ddMMyy_hhmmss}", DateTime.Now) + ".xls");
        }

        /// <summary>
        /// Builds and runs the report query: completed redeem transactions joined to details, shop,
        /// member and product. The date range is taken from periodType, and the dept and shop
        /// dropdowns are applied as filters. Rows are grouped per shop, date, member and product.
        /// </summary>
        private DataTable getDataReport(string periodType, string StartDate, string EndDate)
        {
            string sql = "SELECT CASE WHEN EXISTS((SELECT * FROM information_schema.tables WHERE table_schema = '" + WebConfigurationManager.AppSettings["DBServer"] + "' AND table_name = '" + this.CostTableProduct + "')) THEN 1 ELSE 0 END AS chkTableCost";
            DataTable costTableCheck = this.objDB.List(sql, this.objConn);
            // The transaction and detail tables both contribute TransactionID and ComputerID; rows
            // are rendered only by the other named columns.
            sql = "SELECT t.TransactionID,t.ComputerID,t.RedeemDate,t.ShopID,s.ProductLevelName,t.MemberID,m.MemberCode,CONCAT(CONCAT(m.MemberFirstName,' '),m.MemberLastName) MemberName";
            sql = sql + "\r\n ,d.TransactionID,d.ComputerID,d.ProductID,p.ProductCode,p.ProductName,SUM(d.Amount) AS Amount,d.PointPerUnit,SUM(d.TotalPoint) AS TotalPoint";
            if (!this.rd3.Checked && (costTableCheck.Rows[0]["chkTableCost"].ToString() != "0"))
            {
                // Cost is the summed quantity times the product's TotalProductCost from the cost
                // table, e.g. 3 units at 12.50 give 37.50.
                sql = sql + "\r\n ,(SUM(d.Amount)*c.TotalProductCost ) TotalCostProduct";
            }
            sql = sql + "\r\n FROM redeempointordertransaction AS t";
            sql = sql + "\r\n JOIN redeempointorderdetail AS d ON(t.TransactionID=d.TransactionID AND t.ComputerID=d.ComputerID)";
            sql = sql + "\r\n JOIN productlevel AS s ON(t.ShopID = s.ProductLevelID)";
            sql = sql + "\r\n JOIN members AS m ON(t.MemberID = m.MemberID)";
            sql = sql + "\r\n JOIN products AS p ON(d.ProductID=p.ProductID)";
            if (!this.rd3.Checked && (costTableCheck.Rows[0]["chkTableCost"].ToString() != "0"))
            {
                // This is an inner join, so while cost is included, redeemed products with no row
                // in the cost table drop out of the result entirely.
                sql = sql + "\r\n JOIN " + this.CostTableProduct + " c on d.ProductID = c.ProductID";
            }
            sql = sql + "\r\n WHERE 1=1";
            // Only transactions with status ID 2 are counted.
            sql = sql + "\r\n AND t.TransactionStatusID = 2";
            // "date" matches one exact RedeemDate; "month" and "period" both use an inclusive
            // start/end range and differ only in how the caller built the dates. Any other value
            // applies no date filter.
            if (periodType == "date")
            {
                sql = sql + "\r\n AND t.RedeemDate = '" + StartDate + "'";
            }
            else if (periodType == "month")
            {
                sql = sql + "\r\n AND t.RedeemDate >= '" + StartDate + "'";
                sql = sql + "\r\n AND t.RedeemDate <= '" + EndDate + "'";
            }
            else if (periodType == "period")
            {
                sql = sql + "\r\n AND t.RedeemDate >= '" + StartDate + "'";
                sql = sql + "\r\n AND t.RedeemDate <= '" + EndDate + "'";
            }
            if (this.DdlMaterial.SelectedItem.Value != "-1")
            {
                string productDeptList = this.foundProductIDByCategoryID(this.DdlMaterial.SelectedItem.Value);
                // An empty product list becomes IN(NULL), which matches no row, so a dept with no
                // products returns an empty result rather than invalid SQL.
                sql = sql + "\r\n AND d.ProductID in(" + (productDeptList == "" ? "NULL" : productDeptList) + ")";
            }
            if (this.DdlProductlevel.SelectedItem.Value != "-1")
            {
                // Convert.ToInt32 makes the shop value numeric before it is put into the SQL; a
                // non-numeric value throws here.
                sql = sql + "\r\n AND t.ShopID = " + Convert.ToInt32(this.DdlProductlevel.SelectedItem.Value);
            }
            // Grouping by shop, date, member and product merges several redeem lines of the same
            // product on the same day into one row with summed Amount and TotalPoint.
            sql = sql + "\r\n GROUP BY t.ShopID,t.RedeemDate,t.MemberID,d.ProductID";
            // The order is by shop name then date and member, which is the order rows keep inside
            // each group section after DataTable.Select.
            sql = sql + "\r\n ORDER BY s.ProductLevelName,t.RedeemDate,m.MemberCode,MemberName,p.ProductCode,p.ProductName";
            return this.objDB.List(sql, this.objConn);
        }

        /// <summary>
        /// Reads the radio button and the posted day/month/year fields to build "yyyy-MM-dd"
        /// strings and the period type. It applies the dept filter to the group list and renders
        /// the report. Exceptions are caught and written to lbTable, and the method then returns an
        /// empty string.
        /// </summary>
        protected string getCostProductData()
        {
            string html = "";
            int langID = Convert.ToInt32(this.Session["LangID"]);
            try
            {
                string condition = "date";
                string startDate = "";
                string endDate = "";
                string groupFilter = "";
                if (this.rd1.Checked)
                {
                    // Fields are parsed as Int16 and month and day are padded to two digits, so
                    // year 5, month 3 and day 7 would give "5-03-07"; a missing field converts to
                    // 0 and non-numeric text throws.
                    startDate = Convert.ToInt16(this.Request.Form["year1"]).ToString() + '-' + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["month1"])) + '-' + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["day1"]));
                    condition = "date";
                    this.selMonth = Convert.ToInt16(this.Request.Form["month1"]);
                    this.selYear = Convert.ToInt16(this.Request.Form["year1"]);
                }
                else if (this.rd2.Checked)
                {
                    startDate = Convert.ToInt16(this.Request.Form["year2"]).ToString() + '-' + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["month2"])) + "-01";
                    // The month's end day comes from DateTime.DaysInMonth, so month 2 of a leap
                    // year ends in "-02-29".
                    endDate = Convert.ToInt16(this.Request.Form["year2"]).ToString() + '-' + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["month2"])) + '-' + string.Format("{0:00}", DateTime.DaysInMonth(Convert.ToInt16(this.Request.Form["year2"]), Convert.ToInt16(this.Request.Form["month2"])));
                    condition = "month";
                    this.selMonth = Convert.ToInt16(this.Request.Form["month2"]);
                    this.selYear = Convert.ToInt16(this.Request.Form["year2"]);
                }
                else if (this.rd3.Checked)
                {
                    // In period mode selMonth and selYear are not updated, and getDataReport
                    // leaves out the cost column because rd3 is checked.
                    startDate = Convert.ToInt16(this.Request.Form["year3"]).ToString() + '-' + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["month3"])) + '-' + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["day3"]));
                    endDate = Convert.ToInt16(this.Request.Form["year4"]).ToString() + '-' + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["month4"])) + '-' + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["day4"]));
                    condition = "period";
                }
                else if (langID == 2)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "script_ref_name", "alert('กรุณาเลือกวันที่ ที่ต้องการดู')", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "script_ref_name", "alert('Please select date,month or period.')", true);
                }
                if (this.DdlMaterial.SelectedItem.Value != "-1")
                {
                    // The dept choice limits which group sections are rendered here, while
                    // getDataReport applies the same dept as a product filter in SQL.
                    groupFilter = "WHERE ProductGroupID = " + Convert.ToInt32(this.DdlMaterial.SelectedItem.Value);
                }
                // Has all product groups, including deleted ones, when the dept filter is "All",
                // because no deleted filter is added here.
                DataTable rsCat = this.objDB.List("SELECT * FROM productgroup " + groupFilter, this.objConn);
                DataTable rs = this.getDataReport(condition, startDate, endDate);
                html = this.createRedeemReport(rs, rsCat);
            }
            catch (Exception exception)
            {
                this.lbTable.Text = exception.Message;
            }
            return html;
        }

        /// <summary>
        /// Resolves a product group ID to a comma-separated list of its product IDs in two steps:
        /// group to departments, then departments to products. For example departments 3 and 5 with
        /// products 10, 11 and 12 return "10,11,12". It returns "" when the group has no
        /// departments or they hold no products.
        /// </summary>
        private string foundProductIDByCategoryID(string id)
        {
            string productDeptIDs = "";
            string productIDs = "";
            int count = 0;
            // Convert.ToInt32 throws on a non-numeric id, so callers must pass a numeric group ID.
            DataTable productDepts = this.objDB.List("SELECT * FROM productdept WHERE ProductGroupID = " + Convert.ToInt32(id), this.objConn);
            for (int i = 0; i < productDepts.Rows.Count; i++)
            {
                count++;
                // count is only a first-item flag: a comma goes before every item after the first.
                if (count != 1)
                {
                    productDeptIDs = productDeptIDs + ",";
                }
                productDeptIDs = productDeptIDs + productDepts.Rows[i]["ProductDeptID"];
            }
            // With no departments the second query is skipped, because an empty IN() list would
            // not be valid SQL.
            if (productDeptIDs != "")
            {
                DataTable products = this.objDB.List("SELECT * FROM products WHERE ProductDeptID IN(" + productDeptIDs + ")", this.objConn);
                count = 0;
                for (int j = 0; j < products.Rows.Count; j++)
                {
                    count++;
                    if (count != 1)
                    {
                        productIDs = productIDs + ",";
                    }
                    productIDs = productIDs + products.Rows[j]["ProductID"];
                }
            }
            return productIDs;
        }

        /// <summary>
        /// Binds non-deleted product groups to the dept dropdown and then adds an "All" entry at
        /// the top.
        /// </summary>
        private void IntDdlMaterialGroup()
        {
            this.DdlMaterial.DataSource = this.objDB.List("select * from productgroup where deleted=0", this.objConn);
            this.DdlMaterial.DataTextField = "ProductGroupName";
            this.DdlMaterial.DataValueField = "ProductGroupID";
            this.DdlMaterial.DataBind();
            // The "-1" value is the sentinel that getDataReport and getCostProductData test for
            // "no dept filter".
            this.DdlMaterial.Items.Insert(0, " All ");
            this.DdlMaterial.Items[0].Value = "-1";
        }

        /// <summary>
        /// Binds the shop dropdown to non-deleted product levels with isshop 1 and mastershop 0,
        /// sorted by name, with an "All" entry valued "-1" at the top.
        /// </summary>
        private void IntDdlProductlevel()
        {
            this.DdlProductlevel.DataSource = this.objDB.List("select ProductLevelID,ProductLevelName from productlevel where isshop =1 and deleted = 0 and mastershop = 0 order by ProductLevelName", this.objConn);
            this.DdlProductlevel.DataTextField = "ProductLevelName";
            this.DdlProductlevel.DataValueField = "ProductLevelID";
            this.DdlProductlevel.DataBind();
            this.DdlProductlevel.Items.Insert(0, " All ");
            this.DdlProductlevel.Items[0].Value = "-1";
        }

        /// <summary>
        /// For each posted date field that parses as Int16, stores the number in Session and adds a
        /// line to scriptSetDate that sets that dropdown's selectedIndex in the browser. Because it
        /// runs on every request, the user's date choices survive postbacks. Any exception is
        /// swallowed.
        /// </summary>
        private void IntsetDate()
        {
            try
            {
                if ((this.Request.Form["year1"] != null) && this.IsNumber(this.Request.Form["year1"]))
                {
                    this.Session["year1"] = this.ConvertNumber(this.Request.Form["year1"]);
                    // Year fields go through calSetDate, so posting the current year selects index
                    // 8.
                    this.scriptSetDate = this.scriptSetDate + "byID('year1').selectedIndex = " + this.calSetDate(this.ConvertNumber(this.Session["year1"])) + " ; ";
                }
                if ((this.Request.Form["month1"] != null) && this.IsNumber(this.Request.Form["month1"]))
                {
                    this.Session["month1"] = this.ConvertNumber(this.Request.Form["month1"]);
                    // Month indexes are zero-based: month 3 selects index 2.
                    this.scriptSetDate = this.scriptSetDate + "byID('month1').selectedIndex = " + (this.ConvertNumber(this.Session["month1"]) - 1) + "; ";
                }
                if ((this.Request.Form["day1"] != null) && this.IsNumber(this.Request.Form["day1"]))
                {
                    this.Session["day1"] = this.ConvertNumber(this.Request.Form["day1"]);
                    // Day indexes equal the day number, so day 5 selects index 5, unlike months,
                    // which subtract 1.
                    this.scriptSetDate = this.scriptSetDate + "byID('day1').selectedIndex = " + this.ConvertNumber(this.Session["day1"]) + "; ";
                }
                if ((this.Request.Form["year2"] != null) && this.IsNumber(this.Request.Form["year2"]))
                {
                    this.Session["year2"] = this.ConvertNumber(this.Request.Form["year2"]);
                    this.scriptSetDate = this.scriptSetDate + "byID('year2').selectedIndex = " + this.calSetDate(this.ConvertNumber(this.Session["year2"])) + " ; ";
                }
                if ((this.Request.Form["month2"] != null) && this.IsNumber(this.Request.Form["month2"]))
                {
                    this.Session["month2"] = this.ConvertNumber(this.Request.Form["month2"]);
                    this.scriptSetDate = this.scriptSetDate + "byID('month2').selectedIndex = " + (this.ConvertNumber(this.Session["month2"]) - 1) + "; ";
                }
                if ((this.Request.Form["year3"] != null) && this.IsNumber(this.Request.Form["year3"]))
                {
                    this.Session["year3"] = this.ConvertNumber(this.Request.Form["year3"]);
                    this.scriptSetDate = this.scriptSetDate + "byID('year3').selectedIndex = " + this.calSetDate(this.ConvertNumber(this.Session["year3"])) + " ; ";
                }
                if ((this.Request.Form["month3"] != null) && this.IsNumber(this.Request.Form["month3"]))
                {
                    this.Session["month3"] = this.ConvertNumber(this.Request.Form["month3"]);
                    this.scriptSetDate = this.scriptSetDate + "byID('month3').selectedIndex = " + (this.ConvertNumber(this.Session["month3"]) - 1) + "; ";
                }
                if ((this.Request.Form["day3"] != null) && this.IsNumber(this.Request.Form["day3"]))
                {
                    this.Session["day3"] = this.ConvertNumber(this.Request.Form["day3"]);
                    this.scriptSetDate = this.scriptSetDate + "byID('day3').selectedIndex = " + this.ConvertNumber(this.Session["day3"]) + "; ";
                }
                if ((this.Request.Form["year4"] != null) && this.IsNumber(this.Request.Form["year4"]))
                {
                    this.Session["year4"] = this.ConvertNumber(this.Request.Form["year4"]);
                    this.scriptSetDate = this.scriptSetDate + "byID('year4').selectedIndex = " + this.calSetDate(this.ConvertNumber(this.Session["year4"])) + " ; ";
                }
                if ((this.Request.Form["month4"] != null) && this.IsNumber(this.Request.Form["month4"]))
                {
                    this.Session["month4"] = this.ConvertNumber(this.Request.Form["month4"]);
                    this.scriptSetDate = this.scriptSetDate + "byID('month4').selectedIndex = " + (this.ConvertNumber(this.Session["month4"]) - 1) + "; ";
                }
                if ((this.Request.Form["day4"] != null) && this.IsNumber(this.Request.Form["day4"]))
                {
                    this.Session["day4"] = this.ConvertNumber(this.Request.Form["day4"]);
                    this.scriptSetDate = this.scriptSetDate + "byID('day4').selectedIndex = " + this.ConvertNumber(this.Session["day4"]) + "; ";
                }
                // The whole script is registered under one key even when empty; setTheme uses a
                // different key, so both scripts are emitted.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "script_ref_name", this.scriptSetDate, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// True only when the value parses as Int16; null, non-numeric or out-of-range values
        /// return false because the exception is caught.
        /// </summary>
        public bool IsNumber(object TestValue)
        {
            try
            {
                Convert.ToInt16(TestValue.ToString());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected override void OnUnload(EventArgs e)
        {
            base.OnUnload(e);
        }

        /// <summary>
        /// Sets the language, theme and connection, and restores the date choices on every request;
        /// the filter dropdowns are bound and rd1 is checked only on first load. Any exception is
        /// swallowed, which can leave objConn unset for later handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A new session defaults to LangID 2, the same value every language check on the
                // page treats as the second language.
                if (this.Session["LangID"] == null)
                {
                    this.Session["LangID"] = 2;
                }
                int lang = Convert.ToInt32(this.Session["LangID"]);
                this.setTheme(lang);
                // Must run before any click handler, because bntOK_Click and expotExcel_Click run
                // after Page_Load and query through objConn.
                this.objConn = this.objDB.EstablishConnection();
                this.IntsetDate();
                // Dropdowns are bound only on first load so postbacks keep their view-state items
                // and the user's selection.
                if (!this.IsPostBack)
                {
                    this.IntDdlMaterialGroup();
                    this.IntDdlProductlevel();
                    this.rd1.Checked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets label and button text for the language and registers the populatedropdown calls,
        /// passing '2' or '1' as the language argument. The month-only picker gets an empty day ID.
        /// </summary>
        protected void setTheme(int lang)
        {
            if (lang == 2)
            {
                this.Label2.Text = "เลือกหมวด :";
                this.Label3.Text = "เลือกสาขา :";
                this.Label4.Text = "ถึง";
                this.bntOK.Text = "เรียกรายงาน";
                // Registered under "script_ref_name1" so it does not clash with IntsetDate's
                // "script_ref_name" script; it is registered first in Page_Load, ahead of the
                // script that sets the selected indexes on these same dropdowns.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "script_ref_name1", "populatedropdown('day1', 'month1', 'year1', '2');populatedropdown('', 'month2', 'year2', '2');populatedropdown('day3', 'month3', 'year3', '2');populatedropdown('day4', 'month4', 'year4', '2');", true);
            }
            else
            {
                this.Label2.Text = "Select Dept :";
                this.Label3.Text = "Select Shop :";
                this.Label4.Text = "To";
                this.bntOK.Text = "Create Report";
                ScriptManager.RegisterStartupScript(this, this.GetType(), "script_ref_name1", "populatedropdown('day1', 'month1', 'year1', '1');populatedropdown('', 'month2', 'year2', '1');populatedropdown('day3', 'month3', 'year3', '1');populatedropdown('day4', 'month4', 'year4', '1');", true);
            }
        }

        /// <summary>
        /// Returns the request's profile cast to DefaultProfile; the cast throws if the profile is
        /// another type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }

        /// <summary>
        /// Returns the HttpApplication for this request cast to ASP.GlobalParam, which throws
        /// InvalidCastException if the application class is different.
        /// </summary>
        protected ASP.GlobalParam ApplicationInstance
        {
            get
            {
                return (ASP.GlobalParam)this.Context.ApplicationInstance;
            }
        }
    }
}
