/*
 * Tests the update page. Find loads a stored letter into the form by serial number, plus serial
 * alpha where needed, and Update saves the changes and returns to the register page. An unknown or
 * shared serial gives a message instead.
 */
using Xunit;

public class UpdateTests
{
    const string Page = Site.Root + "Dispatch/Update Dispatch Register.aspx";

    [Fact]
    public void FindFillsTheLetterAndUpdateSavesIt()
    {
        Site.Reset();
        var site = new Site().SignIn().Post(("LetterNo", "77"), ("LetterDate", "05-12-2026"), ("Sender", "HR Division"),
            ("Receiver", "AGM2"), ("Subject", "Budget"), ("SaveButton", "Save"));
        site.Get(Page).Post(("SerialNo", "1"), ("btnFind", "Find"));
        // The date saved as 05-12-2026 comes back in the form as 05/12/2026.
        Assert.Equal(new[] { "77", "05/12/2026", "HR Division", "Budget", "AGM2" },
            new[] { site.Value("LetterNo"), site.Value("LetterDate"), site.Value("Sender"), site.Value("Subject"), site.Value("Receiver") });
        site.Post(("Subject", "Budget revised"), ("LetterDate", "06-12-2026"), ("UpdateButton", "Update"));
        Assert.EndsWith("/Dispatch/Dispatch.aspx", site.Url);
        site.Get(Page).Post(("SerialNo", "1"), ("btnFind", "Find"));
        Assert.Equal(new[] { "Budget revised", "06/12/2026" }, new[] { site.Value("Subject"), site.Value("LetterDate") });
    }

    [Fact]
    public void FindNeedsAKnownSerialAndAnAlphaWhereTwoShareIt()
    {
        Site.Reset();
        var site = new Site().SignIn();
        // The two saves share serial 5 and differ only in their alpha.
        site.Post(("SerialNo", "5"), ("SerialNoAlpha", "a"), ("LetterNo", "51"), ("Subject", "five A"), ("SaveButton", "Save"));
        site.Post(("SerialNo", "5"), ("SerialNoAlpha", "B"), ("LetterNo", "52"), ("Subject", "five B"), ("SaveButton", "Save"));
        site.Get(Page).Post(("SerialNo", "9"), ("btnFind", "Find"));
        Assert.Contains("Please enter a valid serial no", site.Html);
        // Without an alpha, serial 5 matches two rows, so Find asks for one.
        site.Post(("SerialNo", "5"), ("btnFind", "Find"));
        Assert.Contains("There are multiple rows with this serial no please specify serial no alpha", site.Html);
        // Lowercase "b" finds the letter saved with "B", so the alpha's case makes no difference
        // in this lookup.
        site.Post(("SerialNo", "5"), ("SerialNoAlpha", "b"), ("btnFind", "Find"));
        Assert.Equal(new[] { "52", "five B" }, new[] { site.Value("LetterNo"), site.Value("Subject") });
        Assert.EndsWith("/Dispatch/Dispatch.aspx", site.Post(("BackButton", "Back")).Url);
    }
}
