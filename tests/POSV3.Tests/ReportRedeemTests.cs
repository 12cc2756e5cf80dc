/*
 * Integration tests for the redeem report page. Each test fetches the page, then posts it back
 * with its hidden fields plus chosen period, dates and filters, and checks the returned HTML. Open
 * gets the page, PostBack builds and sends the form, CreateReport adds the report button, and Rows
 * flattens table rows into strings for matching.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace POSV3.Tests;

// Drives report_redeem.aspx as served by tests/run, over HTTP as a browser posts it,
// on the rows of tests/data.sql.
public class ReportRedeemTests
{
    private const string PageUrl = "http://127.0.0.1:8080/report_redeem.aspx";

    /// <summary>
    /// The cookie container carries any cookie set by the GET into the POST that follows it. xUnit
    /// creates a new class instance for each test, so each test gets its own client.
    /// </summary>
    private readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() });

    private async Task<string> Open()
    {
        return await client.GetStringAsync(PageUrl);
    }

    // Posts the page back with its hidden fields, the picked dates and filters, and the control that posts.
    private async Task<HttpResponseMessage> PostBack(string page, string period, Dictionary<string, string> fields)
    {
        // Both dropdowns default to -1, the first option in each list. Hidden fields are added
        // next, then the caller's fields, so a caller's value overwrites any earlier one with the
        // same name.
        var form = new Dictionary<string, string>
        {
            ["period"] = period,
            ["DdlMaterial"] = "-1",
            ["DdlProductlevel"] = "-1",
        };
        // Only hidden inputs whose attributes appear in the order type, name, id, value are
        // matched.
        foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
        {
            // Values are HTML-decoded so the posted text matches what the page holds, not its
            // encoded form.
            form[hidden.Groups[1].Value] = WebUtility.HtmlDecode(hidden.Groups[2].Value);
        }
        foreach (var field in fields)
        {
            form[field.Key] = field.Value;
        }
        return await client.PostAsync(PageUrl, new FormUrlEncodedContent(form));
    }

    private async Task<string> CreateReport(string period, Dictionary<string, string> fields)
    {
        // Posting the button's name with its text makes the server run the report action.
        fields["bntOK"] = "เรียกรายงาน";
        // A fresh page is opened for each report so that the posted hidden state is current.
        var response = await PostBack(await Open(), period, fields);
        return await response.Content.ReadAsStringAsync();
    }

    private static string[] Rows(string page)
    {
        // For example, "<tr><td>A</td><th>B</th></tr>" becomes "|A|B|". Without Singleline, a row
        // or cell that spans a line break is not matched.
        return Regex.Matches(page, "<tr[^>]*>(.*?)</tr>")
            .Select(row => "|" + string.Join("|", Regex.Matches(row.Value, "<t[dh][^>]*>(.*?)</t[dh]>").Select(cell => cell.Groups[1].Value)) + "|")
            .ToArray();
    }

    [Fact]
    public async Task OpeningPageShowsThaiLabelsListsAndDatePickers()
    {
        var page = await Open();

        Assert.Contains("เลือกหมวด :", page);
        Assert.Contains("populatedropdown('day1', 'month1', 'year1', '2')", page);
        var departments = Regex.Match(page, "<select name=\"DdlMaterial\".*?</select>", RegexOptions.Singleline).Value;
        Assert.Equal(new[] { "-1", "1", "2", "4" }, Regex.Matches(departments, "value=\"([^\"]*)\"").Select(m => m.Groups[1].Value));
        var shops = Regex.Match(page, "<select name=\"DdlProductlevel\".*?</select>", RegexOptions.Singleline).Value;
        Assert.Equal(new[] { "-1", "1", "2" }, Regex.Matches(shops, "value=\"([^\"]*)\"").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public async Task ReportByDateGroupsFinishedRedeemsWithCostsAndPicksTheDateAgain()
    {
        var page = await CreateReport("rd1", new() { ["day1"] = "5", ["month1"] = "3", ["year1"] = "2026" });
        var rows = Rows(page);

        Assert.Contains(rows, r => r.Contains("|Central Shop|5-Mar-26|M001|สมชาย ใจดี|20|P100|Coffee|2|25.00|"));
        Assert.Contains(rows, r => r.Contains("|North Shop|5-Mar-26|M002|Anna Smith|24|P101|Tea|3|24.00|"));
        // The subtotal adds the two rows above: quantity 2 + 3 = 5 and cost 25.00 + 24.00 = 49.00.
        Assert.Contains(rows, r => r.Contains("|ยอดรวม|5|49.00|"));
        Assert.Contains(rows, r => r.Contains("|Central Shop|5-Mar-26|M001|สมชาย ใจดี|5|P200|Chips|1|5.00|"));
        // The grand total adds the last subtotal and the Chips row: 5 + 1 = 6 and 49.00 + 5.00 =
        // 54.00.
        Assert.Contains(rows, r => r.Contains("|ยอดรวมทั้งสิ้น|6|54.00|"));
        // After posting, the page reselects the posted date: day 5 maps to index 5 and month 3 to
        // index 2.
        Assert.Contains("byID('day1').selectedIndex = 5; ", page);
        Assert.Contains("byID('month1').selectedIndex = 2; ", page);
    }

    [Fact]
    public async Task ReportByMonthFiltersByShop()
    {
        // Shop filter 1 leaves only Central Shop rows, as the assertions expect.
        var rows = Rows(await CreateReport("rd2", new() { ["month2"] = "3", ["year2"] = "2026", ["DdlProductlevel"] = "1" }));

        Assert.Contains(rows, r => r.Contains("|Central Shop|20-Mar-26|M001|สมชาย ใจดี|10|P100|Coffee|1|12.50|"));
        Assert.DoesNotContain(rows, r => r.Contains("North Shop"));
        Assert.Contains(rows, r => r.Contains("|ยอดรวมทั้งสิ้น|4|42.50|"));
    }

    [Fact]
    public async Task ReportByPeriodFiltersByDepartmentWithoutCosts()
    {
        var rows = Rows(await CreateReport("rd3", new()
        {
            ["day3"] = "6", ["month3"] = "3", ["year3"] = "2026",
            ["day4"] = "30", ["month4"] = "4", ["year4"] = "2026",
            ["DdlMaterial"] = "2",
        }));

        // In this mode the cost column shows "-", and the grand total cost is 0.00.
        Assert.Contains(rows, r => r.Contains("|North Shop|2-Apr-26|M001|สมชาย ใจดี|20|P200|Chips|4|-|"));
        Assert.DoesNotContain(rows, r => r.Contains("Coffee"));
        Assert.Contains(rows, r => r.Contains("|ยอดรวมทั้งสิ้น|4|0.00|"));

        // Department 4 is in the list, but the test expects no rows for it in this range, so only
        // an empty tbody remains.
        var empty = await CreateReport("rd3", new()
        {
            ["day3"] = "6", ["month3"] = "3", ["year3"] = "2026",
            ["day4"] = "30", ["month4"] = "4", ["year4"] = "2026",
            ["DdlMaterial"] = "4",
        });
        Assert.Contains("<span id=\"lbTable\"><table class='text' cellspacing='0' align='Left' border='1' style='border-collapse:collapse;'><tbody></tbody></table></span>", empty);
    }

    [Fact]
    public async Task ExportAnswersAnExcelAttachmentHoldingTheReport()
    {
        // Export is triggered through __EVENTTARGET instead of the report button, so bntOK is not
        // posted.
        var response = await PostBack(await Open(), "rd1", new()
        {
            ["day1"] = "5", ["month1"] = "3", ["year1"] = "2026",
            ["__EVENTTARGET"] = "expotExcel",
        });
        var body = await response.Content.ReadAsStringAsync();

        Assert.Equal("application/vnd.ms-excel", response.Content.Headers.ContentType?.MediaType);
        Assert.Matches("^attachment; filename=Redeem_Report_\\d{6}_\\d{6}\\.xls$", response.Content.Headers.GetValues("Content-Disposition").Single());
        // The body may begin with the byte order mark written before the HTML, so that mark is
        // trimmed before the check.
        Assert.StartsWith("<table", body.TrimStart('\uFEFF'));
        Assert.Contains("|ยอดรวมทั้งสิ้น|6|54.00|", string.Join("\n", Rows(body)));
    }
}
