using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using TimeTrackLogic;

/// <summary>
/// The sign-in page: a user name and password checked against the users table; the signed-in
/// user's logic goes into the session and the browser back to the page it asked for.
/// </summary>
public class LoginPage : Page
{
    protected TextBox TextBoxUser;
    protected TextBox TextBoxPassword;
    protected Button ButtonSignIn;
    protected Label LabelError;

    protected void ButtonSignIn_Click(object sender, EventArgs e)
    {
        TimeTrackLogicContext context = TimeTrackLogicContext.SignIn(TextBoxUser.Text, TextBoxPassword.Text);
        if (context == null)
        {
            LabelError.Text = "Wrong user name or password.";
            return;
        }

        Session[BasePageExtended.SessionKey] = context;
        string returnUrl = Request.QueryString["ReturnUrl"];
        Response.Redirect(returnUrl != null && returnUrl.StartsWith("/") && !returnUrl.StartsWith("//") ? returnUrl : "~/Default.aspx", false);
    }
}
