/*
 * Checks the open-query report. A search posted from the query page leads to the viewer page,
 * which lists the matching letters of the chosen register; when nothing matches, the browser stays
 * on the query page.
 */
using System;
using Xunit;

public class ReportTests
{
    const string Page = Site.Root + "Dispatch/Open query report.aspx";

    [Fact]
    public void SearchShowsTheMatchingLettersOfItsRegister()
    {
        Site.Reset();
        var site = new Site().SignIn();
        site.Post(("LetterNo", "77"), ("LetterDate", "05-12-2026"), ("Subject", "Budget plan"), ("SaveButton", "Save"));
        site.Post(("LetterNo", "78"), ("LetterDate", "06-12-2026"), ("Subject", "Staff list"), ("SaveButton", "Save"));
        site.Post(("DispatchType", "0"), ("__EVENTTARGET", "DispatchType_1"));
        site.Post(("Receiver", "HR Division"), ("Subject", "Budget sent"), ("SaveButton", "Save"));

        // "udget" matches inside "Budget plan". "Staff list" fails that subject, and "Budget sent"
        // belongs to the outgoing register, so only one letter should be listed.
        site.Get(Page).Post(("subject", "udget"), ("dateFrom", DateTime.Now.AddDays(-1).ToString("dd-MM-yyyy")),
            ("dateTo", DateTime.Now.AddDays(1).ToString("dd-MM-yyyy")), ("SearchButton", "Search"));
        Assert.EndsWith("/Dispatch/OpenQueryReportViewer.aspx", site.Url);
        foreach (var text in new[] { "LETTER_NO", "LETTER_DATE", "Budget plan", "77", "05-12-2026" })
            Assert.Contains(text, site.Html);
        Assert.DoesNotContain("Staff list", site.Html);
        Assert.DoesNotContain("Budget sent", site.Html);

        // Switching to the outgoing register and searching with no subject lists its letter
        // without the incoming register's columns, such as LETTER_NO.
        site.Get(Page).Post(("DispatchType", "0"), ("__EVENTTARGET", "DispatchType_1")).Post(("SearchButton", "Search"));
        Assert.Contains("Budget sent", site.Html);
        Assert.DoesNotContain("LETTER_NO", site.Html);
        Assert.DoesNotContain("Budget plan", site.Html);
    }

    [Fact]
    public void SearchWithoutMatchStaysAndViewerNeedsSignIn()
    {
        Site.Reset();
        var site = new Site().SignIn().Get(Page).Post(("subject", "nothing like it"), ("SearchButton", "Search"));
        Assert.EndsWith("/Open query report.aspx", site.Url);
        Assert.Contains("Nothing found!!!", site.Html);
        // A fresh Site carries no cookies, so the viewer redirects it to logon.
        Assert.Equal(Site.Root + "logon.aspx", new Site().Get(Site.Root + "Dispatch/OpenQueryReportViewer.aspx").Url);
    }
}
