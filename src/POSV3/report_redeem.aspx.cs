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

    public class Report_Redeem : Page, IRequiresSessionState
    {
        protected Button bntOK;
        protected Label Label1;
        protected Label Label2;
        protected Label Label3;
        protected Label Label4;
        protected Label lbTable;
        private MySqlConnection objConn = new MySqlConnection();
        private CDBUtil objDB = new CDBUtil();
        protected UpdateProgress PageUpdateProgress;
        public string script = "";
        public string optionsql = "";
        private int selMonth;
        private int selYear;
        public string scriptSetDate = "";
        private string CostTableProduct = "CostTableProductTmp";
        public System.DateTime tempDateS = new DateTime();
        public System.DateTime tempDateE = new DateTime();
        protected RadioButton rd1;
        protected RadioButton rd2;
        protected RadioButton rd3;
        protected DropDownList DdlMaterial;
        protected DropDownList DdlProductlevel;
        protected LinkButton expotExcel;
        private Utils util = new Utils();
        protected UpdatePanel updatePanelOK;
        protected UpdatePanel updateGrid;
        public string columnHeaderColor = "#507093";
        public string summaryColor = "#EBEBEB";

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

        private int calSetDate(int date)
        {
            return (8 + (date - DateTime.Now.Year));
        }

        public int ConvertNumber(object TestValue)
        {
            int num = 0;
            try
            {
                return Convert.ToInt16(TestValue.ToString());
            }
            catch (Exception)
            {
                return num;
            }
        }

        private string createRedeemReport(DataTable rs, DataTable rsCat)
        {
            string str = "";
            int num = Convert.ToInt32(this.Session["LangID"]);
            try
            {
                string str2 = "";
                string str3 = "";
                string str4 = "No data.";
                string filterExpression = "";
                string sql = "";
                string str7 = "";
                decimal num2 = 0M;
                decimal num3 = 0M;
                decimal num4 = 0M;
                decimal num5 = 0M;
                int num6 = 0;
                DataRow[] dataRowArray = null;
                DataTable table = new DataTable();
                sql = "SELECT CASE WHEN EXISTS((SELECT * FROM information_schema.tables WHERE table_schema = '" + WebConfigurationManager.AppSettings["DBServer"].ToString() + "' AND table_name = 'CostTableProductTmp')) THEN 1 ELSE 0 END AS chkTableCost";
                table = this.objDB.List(sql, this.objConn);
                str = str + "<table class='text' cellspacing='0' align='Left' border='1' style='border-collapse:collapse;'>";
                str = str + "<tbody>";
                for (int i = 0; i < rsCat.Rows.Count; i++)
                {
                    str7 = "";
                    str2 = "";
                    str7 = this.foundProductIDByCategoryID(rsCat.Rows[i]["ProductGroupID"].ToString());
                    if (str7 != "")
                    {
                        filterExpression = "ProductID in(" + str7 + ")";
                        dataRowArray = rs.Select(filterExpression);
                        if (dataRowArray.GetUpperBound(0) >= 0)
                        {
                            num6++;
                            if (num6 == 1)
                            {
                                if (num == 2)
                                {
                                    str2 = "รายงานยอด Redeem";
                                }
                                else
                                {
                                    str2 = "Redeem Summary Report";
                                }
                            }
                            str3 = HttpUtility.HtmlEncode(rsCat.Rows[i]["ProductGroupName"].ToString());
                            if (rs.Rows.Count == 0)
                            {
                                str3 = "";
                            }
                            str = str + "<tr>";
                            str = str + "<th colspan='5' align='left' >" + str2 + "</th>";
                            str = str + "<th colspan='2' align='left' style='background-color:" + this.summaryColor + ";font-weight:bold;height: 40px;'>" + str3 + "</th>";
                            str = str + "<th colspan='2' align='left' >&nbsp;</th>";
                            str = str + "</tr>";
                            str = str + "<tr class='smallTdHeader' style='min-width:980px;color:White;background-color:" + this.columnHeaderColor + ";font-weight:bold;height: 40px;'>";
                            if (num == 2)
                            {
                                str = str + "<th align='center' style='min-width:150px;'>สาขา</th>";
                                str = str + "<th align='center' style='min-width:80px;'>วัน เดือน ปี</th>";
                                str = str + "<th align='center' style='min-width:100px;'>เลขที่สมาชิก</th>";
                                str = str + "<th align='center' style='min-width:150px;'>ชื่อสมาชิก</th>";
                                str = str + "<th align='center' style='min-width:60px;'>แต้ม Redeem</th>";
                                str = str + "<th align='center' style='min-width:100px;'>รหัสสินค้า</th>";
                                str = str + "<th align='center' style='min-width:150px;'>ประเภทสินค้า</th>";
                                str = str + "<th align='center' style='min-width:60px;'>ปริมาณ</th>";
                                str = str + "<th align='center' style='min-width:150px;'>ต้นทุน</th>";
                            }
                            else
                            {
                                str = str + "<th align='center' style='min-width:150px;'>Shop</th>";
                                str = str + "<th align='center' style='min-width:80px;'>Date</th>";
                                str = str + "<th align='center' style='min-width:100px;'>Member Code</th>";
                                str = str + "<th align='center' style='min-width:150px;'>Member Name</th>";
                                str = str + "<th align='center' style='min-width:60px;'>Redeem Point</th>";
                                str = str + "<th align='center' style='min-width:100px;'>Product Code</th>";
                                str = str + "<th align='center' style='min-width:150px;'>Product Type</th>";
                                str = str + "<th align='center' style='min-width:60px;'>QTY</th>";
                                str = str + "<th align='center' style='min-width:150px;'>Cost</th>";
                            }
                            str = str + "</tr>";
                            if (rs.Rows.Count == 0)
                            {
                                str = str + "<tr style='min-width:980px;height: 23px;'>";
                                str = str + "<td colspan='9' align='center'>" + str4 + "</td>";
                                str = str + "</tr>";
                                break;
                            }
                            num2 = 0M;
                            num3 = 0M;
                            if (dataRowArray.GetUpperBound(0) >= 0)
                            {
                                for (int j = 0; j < dataRowArray.Length; j++)
                                {
                                    if (dataRowArray[j]["Amount"].ToString() != "")
                                    {
                                        num2 += Convert.ToDecimal(dataRowArray[j]["Amount"]);
                                        num4 += Convert.ToDecimal(dataRowArray[j]["Amount"]);
                                    }
                                    if (!this.rd3.Checked && (table.Rows[0]["chkTableCost"].ToString() != "0"))
                                    {
                                        if (dataRowArray[j]["TotalCostProduct"].ToString() != "")
                                        {
                                            num3 += Convert.ToDecimal(dataRowArray[j]["TotalCostProduct"]);
                                            num5 += Convert.ToDecimal(dataRowArray[j]["TotalCostProduct"]);
                                        }
                                    }
                                    str = str + "<tr style='min-width:980px;height: 23px;'>";
                                    str = str + "<td align='left'>" + HttpUtility.HtmlEncode(dataRowArray[j]["ProductLevelName"].ToString()) + "</td>";
                                    str = str + "<td align='left'>" + Convert.ToDateTime(dataRowArray[j]["RedeemDate"]).ToString("d-MMM-yy", CultureInfo.InvariantCulture) + "</td>";
                                    str = str + "<td align='left'>" + HttpUtility.HtmlEncode(dataRowArray[j]["MemberCode"].ToString()) + "</td>";
                                    str = str + "<td align='left'>" + HttpUtility.HtmlEncode(dataRowArray[j]["MemberName"].ToString()) + "</td>";
                                    str = str + "<td align='right'>" + string.Format("{0:0}", Convert.ToDecimal(dataRowArray[j]["TotalPoint"])) + "</td>";
                                    str = str + "<td align='left'>" + HttpUtility.HtmlEncode(dataRowArray[j]["ProductCode"].ToString()) + "</td>";
                                    str = str + "<td align='left'>" + HttpUtility.HtmlEncode(dataRowArray[j]["ProductName"].ToString()) + "</td>";
                                    if (dataRowArray[j]["Amount"].ToString() != "")
                                    {
                                        str = str + "<td align='right'>" + string.Format("{0:0}", Convert.ToDecimal(dataRowArray[j]["Amount"])) + "</td>";
                                    }
                                    else
                                    {
                                        str = str + "<td align='right'>0</td>";
                                    }
                                    if (!this.rd3.Checked && (table.Rows[0]["chkTableCost"].ToString() != "0"))
                                    {
                                        if (dataRowArray[j]["TotalCostProduct"].ToString() != "")
                                        {
                                            str = str + "<td align='right'>" + string.Format("{0:#,##0.00}", Convert.ToDecimal(dataRowArray[j]["TotalCostProduct"])) + "</td>";
                                        }
                                        else
                                        {
                                            str = str + "<td align='right'>0.00</td>";
                                        }
                                    }
                                    else
                                    {
                                        str = str + "<td align='center'>-</td>";
                                    }
                                    str = str + "</tr>";
                                }
                                str = str + "<tr style='min-width:980px;height: 23px;background-color:" + this.summaryColor + ";font-weight:bold;'>";
                                if (num == 2)
                                {
                                    str = str + "<td align='right' colspan='7'>ยอดรวม</td>";
                                }
                                else
                                {
                                    str = str + "<td align='right' colspan='7'>Summary</td>";
                                }
                                str = str + "<td align='right'>" + string.Format("{0:#,##0}", num2) + "</td>";
                                str = str + "<td align='right'>" + string.Format("{0:#,##0.00}", num3) + "</td>";
                                str = str + "</tr>";
                            }
                            else
                            {
                                str = str + "<tr style='min-width:980px;height: 23px;'>";
                                str = str + "<td colspan='9' align='center'>" + str4 + "</td>";
                                str = str + "</tr>";
                            }
                        }
                    }
                }
                if (rs.Rows.Count != 0)
                {
                    str = str + "<tr style='min-width:980px;height: 23px;background-color:" + this.summaryColor + ";font-weight:bold;'>";
                    if (num == 2)
                    {
                        str = str + "<td align='right' colspan='7'>ยอดรวมทั้งสิ้น</td>";
                    }
                    else
                    {
                        str = str + "<td align='right' colspan='7'>Summary Total</td>";
                    }
                    str = str + "<td align='right'>" + string.Format("{0:#,##0}", num4) + "</td>";
                    str = str + "<td align='right'>" + string.Format("{0:#,##0.00}", num5) + "</td>";
                    str = str + "</tr>";
                }
                str = str + "</tbody>";
                str = str + "</table>";
            }
            catch (Exception exception)
            {
                this.lbTable.Text = exception.Message;
            }
            return str;
        }

        protected void expotExcel_Click(object sender, EventArgs e)
        {
            string costProductData = this.getCostProductData();
            this.util.exportToExcel(costProductData, "Redeem_Report_" + string.Format("{0:ddMMyy_hhmmss}", DateTime.Now) + ".xls");
        }

        private DataTable getDataReport(string periodType, string StartDate, string Enddate)
        {
            new DataTable();
            DataTable table = new DataTable();
            string sql = "";
            sql = "SELECT CASE WHEN EXISTS((SELECT * FROM information_schema.tables WHERE table_schema = '" + WebConfigurationManager.AppSettings["DBServer"].ToString() + "' AND table_name = 'CostTableProductTmp')) THEN 1 ELSE 0 END AS chkTableCost";
            table = this.objDB.List(sql, this.objConn);
            sql = "SELECT t.TransactionID,t.ComputerID,t.RedeemDate,t.ShopID,s.ProductLevelName,t.MemberID,m.MemberCode,CONCAT(CONCAT(m.MemberFirstName,' '),m.MemberLastName) MemberName";
            sql = sql + "\r\n ,d.TransactionID,d.ComputerID,d.ProductID,p.ProductCode,p.ProductName,SUM(d.Amount) AS Amount,d.PointPerUnit,SUM(d.TotalPoint) AS TotalPoint";
            if (!this.rd3.Checked && (table.Rows[0]["chkTableCost"].ToString() != "0"))
            {
                sql = sql + "\r\n ,(SUM(d.Amount)*c.TotalProductCost ) TotalCostProduct";
            }
            sql = sql + "\r\n FROM redeempointordertransaction AS t";
            sql = sql + "\r\n JOIN redeempointorderdetail AS d ON(t.TransactionID=d.TransactionID AND t.ComputerID=d.ComputerID)";
            sql = sql + "\r\n JOIN productlevel AS s ON(t.ShopID = s.ProductLevelID)";
            sql = sql + "\r\n JOIN members AS m ON(t.MemberID = m.MemberID)";
            sql = sql + "\r\n JOIN products AS p ON(d.ProductID=p.ProductID)";
            if (!this.rd3.Checked && (table.Rows[0]["chkTableCost"].ToString() != "0"))
            {
                sql = sql + "\r\n JOIN CostTableProductTmp c on d.ProductID = c.ProductID";
            }
            sql = sql + "\r\n WHERE 1=1";
            sql = sql + "\r\n AND t.TransactionStatusID = 2";
            if (periodType == "date")
            {
                sql = sql + "\r\n AND t.RedeemDate = '" + StartDate + "'";
            }
            else if (periodType == "month")
            {
                sql = sql + "\r\n AND t.RedeemDate >= '" + StartDate + "'";
                sql = sql + "\r\n AND t.RedeemDate <= '" + Enddate + "'";
            }
            else if (periodType == "period")
            {
                sql = sql + "\r\n AND t.RedeemDate >= '" + StartDate + "'";
                sql = sql + "\r\n AND t.RedeemDate <= '" + Enddate + "'";
            }
            if (this.DdlMaterial.SelectedItem.Value != "-1")
            {
                string productDeptList = this.foundProductIDByCategoryID(this.DdlMaterial.SelectedItem.Value);
                sql = sql + "\r\n AND d.ProductID in(" + (productDeptList == "" ? "NULL" : productDeptList) + ")";
            }
            if (this.DdlProductlevel.SelectedItem.Value != "-1")
            {
                sql = sql + "\r\n AND t.ShopID = " + Convert.ToInt32(this.DdlProductlevel.SelectedItem.Value);
            }
            sql = sql + "\r\n GROUP BY t.ShopID,t.RedeemDate,t.MemberID,d.ProductID";
            sql = sql + "\r\n ORDER BY s.ProductLevelName,t.RedeemDate,m.MemberCode,MemberName,p.ProductCode,p.ProductName";
            return this.objDB.List(sql, this.objConn);
        }

        protected string getCostProductData()
        {
            string str = "";
            int num = Convert.ToInt32(this.Session["LangID"]);
            try
            {
                string condition = "date";
                string str3 = "";
                string str4 = "";
                string str5 = "";
                if (this.rd1.Checked)
                {
                    str3 = ((Convert.ToInt16(this.Request.Form["year1"]).ToString() + '-') + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["month1"]))) + '-' + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["day1"]));
                    condition = "date";
                    this.selMonth = Convert.ToInt16(this.Request.Form["month1"]);
                    this.selYear = Convert.ToInt16(this.Request.Form["year1"]);
                }
                else if (this.rd2.Checked)
                {
                    str3 = ((Convert.ToInt16(this.Request.Form["year2"]).ToString() + '-') + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["month2"]))) + "-01";
                    str4 = ((Convert.ToInt16(this.Request.Form["year2"]).ToString() + '-') + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["month2"]))) + '-' + string.Format("{0:00}", DateTime.DaysInMonth(Convert.ToInt16(this.Request.Form["year2"]), Convert.ToInt16(this.Request.Form["month2"])));
                    condition = "month";
                    this.selMonth = Convert.ToInt16(this.Request.Form["month2"]);
                    this.selYear = Convert.ToInt16(this.Request.Form["year2"]);
                }
                else if (this.rd3.Checked)
                {
                    str3 = ((Convert.ToInt16(this.Request.Form["year3"]).ToString() + '-') + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["month3"]))) + '-' + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["day3"]));
                    str4 = ((Convert.ToInt16(this.Request.Form["year4"]).ToString() + '-') + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["month4"]))) + '-' + string.Format("{0:00}", Convert.ToInt16(this.Request.Form["day4"]));
                    condition = "period";
                }
                else if (num == 2)
                {
                    ScriptManager.RegisterStartupScript(this, base.GetType(), "script_ref_name", "alert('กรุณาเลือกวันที่ ที่ต้องการดู')", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, base.GetType(), "script_ref_name", "alert('Please select date,month or period.')", true);
                }
                str5 = "";
                if (this.DdlMaterial.SelectedItem.Value != "-1")
                {
                    str5 = "WHERE ProductGroupID = " + Convert.ToInt32(this.DdlMaterial.SelectedItem.Value);
                }
                DataTable rsCat = this.objDB.List("SELECT * FROM productgroup " + str5, this.objConn);
                DataTable rs = this.getDataReport(condition, str3, str4);
                str = this.createRedeemReport(rs, rsCat);
            }
            catch (Exception exception)
            {
                this.lbTable.Text = exception.Message;
            }
            return str;
        }

        private string foundProductIDByCategoryID(string id)
        {
            string str = "";
            string str2 = "";
            string str3 = "";
            int num = 0;
            DataTable table = this.objDB.List("SELECT * FROM productdept WHERE ProductGroupID = " + Convert.ToInt32(id), this.objConn);
            num = 0;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                num++;
                if (num != 1)
                {
                    str = str + ",";
                    str2 = str2 + ",";
                }
                str = str + "'" + table.Rows[i]["ProductDeptCode"] + "'";
                str2 = str2 + table.Rows[i]["ProductDeptID"];
            }
            if (str2 != "")
            {
                DataTable table2 = this.objDB.List("SELECT * FROM products WHERE ProductDeptID IN(" + str2 + ")", this.objConn);
                num = 0;
                for (int j = 0; j < table2.Rows.Count; j++)
                {
                    num++;
                    if (num != 1)
                    {
                        str3 = str3 + ",";
                    }
                    str3 = str3 + table2.Rows[j]["ProductID"];
                }
            }
            return str3;
        }

        private void IntDdlMaterialGroup()
        {
            this.DdlMaterial.DataSource = this.objDB.List("select * from productgroup where deleted=0", this.objConn);
            this.DdlMaterial.DataTextField = "ProductGroupName";
            this.DdlMaterial.DataValueField = "ProductGroupID";
            this.DdlMaterial.DataBind();
            this.DdlMaterial.Items.Insert(0, " All ");
            this.DdlMaterial.Items[0].Value = "-1";
        }

        private void IntDdlProductlevel()
        {
            this.DdlProductlevel.DataSource = this.objDB.List("select ProductLevelID,ProductLevelName from productlevel where isshop =1 and deleted = 0 and mastershop = 0 order by ProductLevelName", this.objConn);
            this.DdlProductlevel.DataTextField = "ProductLevelName";
            this.DdlProductlevel.DataValueField = "ProductLevelID";
            this.DdlProductlevel.DataBind();
            this.DdlProductlevel.Items.Insert(0, " All ");
            this.DdlProductlevel.Items[0].Value = "-1";
        }

        private void IntsetDate()
        {
            try
            {
                if ((this.Request.Form["year1"] != null) && this.IsNumber(this.Request.Form["year1"]))
                {
                    this.Session["year1"] = this.ConvertNumber(this.Request.Form["year1"]);
                    this.scriptSetDate = this.scriptSetDate + "byID('year1').selectedIndex = " + this.calSetDate(this.ConvertNumber(this.Session["year1"])) + " ; ";
                }
                if ((this.Request.Form["month1"] != null) && this.IsNumber(this.Request.Form["month1"]))
                {
                    this.Session["month1"] = this.ConvertNumber(this.Request.Form["month1"]);
                    this.scriptSetDate = this.scriptSetDate + "byID('month1').selectedIndex = " + (this.ConvertNumber(this.Session["month1"]) - 1) + "; ";
                }
                if ((this.Request.Form["day1"] != null) && this.IsNumber(this.Request.Form["day1"]))
                {
                    this.Session["day1"] = this.ConvertNumber(this.Request.Form["day1"]);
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
                ScriptManager.RegisterStartupScript(this, base.GetType(), "script_ref_name", this.scriptSetDate, true);
            }
            catch (Exception)
            {
            }
        }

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

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.Session["LangID"] == null)
                {
                    this.Session["LangID"] = 2;
                }
                int lang = Convert.ToInt32(this.Session["LangID"]);
                this.setTheme(lang);
                this.objConn = this.objDB.EstablishConnection();
                this.IntsetDate();
                if (!base.IsPostBack)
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

        protected void setTheme(int lang)
        {
            if (lang == 2)
            {
                this.Label2.Text = "เลือกหมวด :";
                this.Label3.Text = "เลือกสาขา :";
                this.Label4.Text = "ถึง";
                this.bntOK.Text = "เรียกรายงาน";
                ScriptManager.RegisterStartupScript(this, base.GetType(), "script_ref_name1", "populatedropdown('day1', 'month1', 'year1', '2');populatedropdown('', 'month2', 'year2', '2');populatedropdown('day3', 'month3', 'year3', '2');populatedropdown('day4', 'month4', 'year4', '2');", true);
            }
            else
            {
                this.Label2.Text = "Select Dept :";
                this.Label3.Text = "Select Shop :";
                this.Label4.Text = "To";
                this.bntOK.Text = "Create Report";
                ScriptManager.RegisterStartupScript(this, base.GetType(), "script_ref_name1", "populatedropdown('day1', 'month1', 'year1', '1');populatedropdown('', 'month2', 'year2', '1');populatedropdown('day3', 'month3', 'year3', '1');populatedropdown('day4', 'month4', 'year4', '1');", true);
            }
        }

        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }

        protected ASP.GlobalParam ApplicationInstance
        {
            get
            {
                return (ASP.GlobalParam)this.Context.ApplicationInstance;
            }
        }
    }
}
