/*
 * Switches every derived page to the Site master page during PreInit whenever the query string
 * carries a Login key.
 */
using System;
using System.Web;
using System.Web.UI;
using track.domain;
using track.domain.Entities;
using track.infrastructure.integration;

public class BasePage : Page
{
    public BasePage()
    {
        this.PreInit += BasePage_PreInit;
    }

    private void BasePage_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["Login"] != null)
            this.MasterPageFile = "../MasterPages/Site.master";
    }
}
