using System;

/// <summary>The start page after sign-in: the user's menu.</summary>
public class _Default : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ValidateUserAccess();
    }
}
