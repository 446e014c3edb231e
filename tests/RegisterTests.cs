/*
 * End-to-end tests of sign-in and the register's entry form, driven through Site against the
 * running application. Tests that call Site.Reset start from an empty register, so serials begin
 * at 1.
 */
using Xunit;

public class RegisterTests
{
    [Fact]
    public void SignInIsNeededAndLogoutSignsOut()
    {
        var site = new Site().Get(Site.Root + "Dispatch/Dispatch.aspx");
        Assert.Equal(Site.Root + "logon.aspx", site.Url);
        // An empty user id is refused, so the browser stays on the logon page.
        Assert.Equal(Site.Root + "logon.aspx", site.Post(("UserId", ""), ("SignIn", "Sign in")).Url);
        Assert.EndsWith("/Dispatch/Dispatch.aspx", site.SignIn().Url);
        // Visiting logon.aspx again signs the session out, so the register page redirects to logon
        // once more.
        site.Get(Site.Root + "logon.aspx").Get(Site.Root + "Dispatch/Dispatch.aspx");
        Assert.Equal(Site.Root + "logon.aspx", site.Url);
    }

    [Fact]
    public void SavingAnInLetterClearsTheFormAndRefusesItsSerialTwice()
    {
        Site.Reset();
        var site = new Site().SignIn();
        Assert.Equal("1", site.Value("SerialNo"));
        var letter = new[] { ("LetterNo", "77"), ("LetterDate", "05-12-2026"), ("Sender", "HR Division"),
            ("Receiver", "AGM2"), ("Subject", "Budget's plan"), ("SaveButton", "Save") };
        site.Post(letter);
        Assert.Equal("2", site.Value("SerialNo"));
        Assert.Equal("", site.Value("Subject"));
        // The first post saves the same letter again as serial 2. The next post reuses serial 1,
        // which is already taken, so it is refused.
        site.Post(letter).Post(("SerialNo", "1"), ("LetterNo", "78"), ("Subject", "again"), ("SaveButton", "Save"));
        Assert.Contains("Serial Number Already Exists", site.Html);
    }

    [Fact]
    public void OutOffersItsOwnSerialAndTheDivisionsOnly()
    {
        Site.Reset();
        var site = new Site().SignIn();
        site.Post(("LetterNo", "5"), ("LetterDate", "01/12/2026"), ("Subject", "in"), ("SaveButton", "Save"));
        // Choosing DispatchType_1 through __EVENTTARGET switches to the outgoing register. It
        // still offers serial 1 after an incoming letter was saved, so its serials count apart
        // from the incoming ones.
        site.Post(("DispatchType", "0"), ("__EVENTTARGET", "DispatchType_1"));
        Assert.Equal("1", site.Value("SerialNo"));
        Assert.Equal("IT Division", site.Value("Sender"));
        Assert.Equal(new[] { "IT Division", "Accounts Division", "HR Division" }, site.Options("ddSelectrcv"));
        site.Post(("Receiver", "HR Division"), ("Subject", "out"), ("SaveButton", "Save"));
        Assert.Equal("2", site.Value("SerialNo"));
    }
}
