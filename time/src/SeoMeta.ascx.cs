using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Gestão centralizada de metadados SEO para páginas do portal.
/// Gera meta tags dinâmicas baseadas nas configurações do sistema.
/// </summary>
public class SeoMeta : UserControl
{
    protected PlaceHolder phMeta;

    /// <summary>Título da página (sobrescreve o padrão)</summary>
    public string MetaTitle { get; set; }
    
    /// <summary>Descrição da página para mecanismos de busca</summary>
    public string MetaDescription { get; set; }
    
    /// <summary>Palavras-chave da página</summary>
    public string MetaKeywords { get; set; }
    
    /// <summary>URL canónica da página (evita conteúdo duplicado)</summary>
    public string CanonicalUrl { get; set; }
    
    /// <summary>Imagem para partilha em redes sociais (OpenGraph)</summary>
    public string OgImage { get; set; }
    
    /// <summary>Política de indexação: index,follow / noindex,nofollow, etc.</summary>
    public string Robots { get; set; } = "index,follow";
    
    /// <summary>Twitter handle opcional</summary>
    public string TwitterHandle { get; set; } = "@dalbevia";

    /// <summary>
    /// Acede ao TimeTrack de forma segura.
    /// Retorna null se sessão expirou.
    /// </summary>
    private TimeLogic.TimeTrack TimeTrackLogic
    {
        get
        {
            try
            {
                return (TimeLogic.TimeTrack)Page?.Session["timeTrackLogic"];
            }
            catch
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Session flag wins over every request-based hint, so a session set to the default brand
    /// ignores ?brand=access. Any exception falls through to false.
    /// </summary>
    private bool IsAccessBrand()
    {
        try
        {
            // 1) Preferir indicador da sessão
            if (TimeTrackLogic != null)
            {
                return TimeTrackLogic.AccessBrand;
            }

            // 2) Fallback: querystring ?brand=access, host ou página contém 'access'
            HttpRequest req = HttpContext.Current?.Request;
            if (req == null) return false;

            string qb = req.QueryString["brand"];
            if (!string.IsNullOrEmpty(qb) && qb.Equals("access", StringComparison.OrdinalIgnoreCase))
                return true;

            string host = req.Url?.Host ?? string.Empty;
            // Any host containing "access" anywhere, case-insensitive, selects the alternate
            // brand.
            if (host.IndexOf("access", StringComparison.OrdinalIgnoreCase) >= 0)
                return true;

            string path = req.Url?.AbsolutePath ?? string.Empty;
            if (path.IndexOf("DashboardAccess.aspx", StringComparison.OrdinalIgnoreCase) >= 0)
                return true;
        }
        catch { }
        return false;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Tags are written only on the first GET and only while a session exists; postbacks and
        // expired sessions leave the placeholder empty.
        if (IsPostBack || TimeTrackLogic == null) return;

        // Brand: Access ou padrão
        bool isAccess = IsAccessBrand();
        // Without a session this method has already returned, so TimeTrackLogic is non-null here
        // and its FooterApplication can be read directly.
        string brand = isAccess ? "Portal access.track" : "Portal " + TimeTrackLogic.FooterApplication;

        // Títulos: usar MetaTitle se definido, senão derivar do Page.Title
        string title = !string.IsNullOrWhiteSpace(MetaTitle)
            ? MetaTitle
            : (!string.IsNullOrWhiteSpace(Page.Title)
                ? Page.Title + " - " + brand
                : brand);

        // Descrição específica ou genérica
        string description = !string.IsNullOrWhiteSpace(MetaDescription)
            ? MetaDescription
            : GenerateFallbackDescription();

        // Keywords
        string keywords = !string.IsNullOrWhiteSpace(MetaKeywords)
            ? MetaKeywords
            : GenerateFallbackKeywords();

        // URL canónica
        string canonicalUrl = BuildCanonicalUrl();

        // Imagem OG
        string ogImage = ResolveOgImage();

        // Aplicar meta tags
        AddMetaCharset();
        AddMetaHttpEquiv("X-UA-Compatible", "IE=edge");
        AddMetaName("viewport", "width=device-width, initial-scale=1.0");
        AddMetaName("apple-mobile-web-app-capable", "yes");
        AddMetaName("mobile-web-app-capable", "yes");
        
        // Sets Page.Title rather than emitting a meta tag; if Page.Title already held text, the
        // title becomes "Page - Portal X" and then overwrites it.
        AddMetaTag("title", title);
        AddMetaName("description", description);
        AddMetaName("keywords", keywords);
        // An empty or whitespace Robots value falls back to index,follow instead of omitting the
        // tag.
        AddMetaName("robots", string.IsNullOrWhiteSpace(Robots) ? "index,follow" : Robots);
        AddLinkRel("canonical", canonicalUrl);

        // OpenGraph
        AddMetaProperty("og:title", title);
        AddMetaProperty("og:description", description);
        AddMetaProperty("og:type", "website");
        AddMetaProperty("og:url", canonicalUrl);
        // ResolveOgImage returns null on failure; both image tags are then skipped.
        if (!string.IsNullOrWhiteSpace(ogImage))
        {
            AddMetaProperty("og:image", ogImage);
        }

        // Twitter Card
        AddMetaName("twitter:card", "summary_large_image");
        AddMetaName("twitter:site", TwitterHandle);
        AddMetaName("twitter:title", title);
        AddMetaName("twitter:description", description);
        if (!string.IsNullOrWhiteSpace(ogImage))
        {
            AddMetaName("twitter:image", ogImage);
        }

        // Favicon (brand-specific)
        string favicon = ResolveBrandFavicon(isAccess);
        AddLinkRelWithType("icon", favicon, "image/x-icon");
        AddLinkRelWithType("shortcut icon", favicon, "image/x-icon");

        // Sitemap.xml na raiz do site
        string originSitemap = new Uri(new Uri(canonicalUrl), "/sitemap.xml").ToString();
        AddLinkRelWithType("sitemap", originSitemap, "application/xml");
    }

    /// <summary>
    /// Resolve o favicon consoante o brand. Access usa favicon_access.ico se existir.
    /// </summary>
    private string ResolveBrandFavicon(bool isAccess)
    {
        try
        {
            if (isAccess)
            {
                string accessIcon = "~/favicon_access.ico";
                // The alternate icon is used only when the file exists on disk; otherwise both
                // brands share favicon.ico.
                if (File.Exists(Server.MapPath(accessIcon)))
                {
                    return ResolveUrl(accessIcon);
                }
            }
        }
        catch { }
        // Fallback global
        return ResolveUrl("~/favicon.ico");
    }

    #region Helper Methods

    /// <summary>Descrição genérica quando MetaDescription não está definida</summary>
    private string GenerateFallbackDescription()
    {
        try
        {
            string filename = Request.Url.AbsolutePath;
            // Takes the last path segment and strips ".aspx": /Users/ProfileList.aspx gives
            // "ProfileList". A path ending in "/" yields an empty name, replaced by "Portal".
            string shortName = filename.Substring(filename.LastIndexOf('/') + 1)
                .Replace(".aspx", string.Empty);
            
            if (string.IsNullOrWhiteSpace(shortName))
                shortName = "Portal";
            
            return shortName + " - Time and attendance management portal.";
        }
        catch
        {
            return "Time and attendance management portal.";
        }
    }

    /// <summary>Keywords genéricas do sistema</summary>
    private string GenerateFallbackKeywords()
    {
        return "time track, attendance, schedules, vacations, absences, devices, reports, telework";
    }

    /// <summary>Constrói URL canónica (scheme + authority + path)</summary>
    private string BuildCanonicalUrl()
    {
        try
        {
            Uri uri = Request.Url;
            string scheme = uri.Scheme; // http/https
            string authority = uri.Authority; // host[:port]
            string path = uri.AbsolutePath; // /Path/To/Page.aspx
            // Query string and fragment are dropped so every variant of a page shares one
            // canonical URL, e.g. /Users/ProfileList.aspx?id=5 becomes /Users/ProfileList.aspx.
            return scheme + "://" + authority + path;
        }
        catch
        {
            return Request.Url?.AbsoluteUri ?? string.Empty;
        }
    }

    /// <summary>URL absoluta da imagem OG</summary>
    private string ResolveOgImage()
    {
        try
        {
            string relative = ResolveUrl("~/Content/Images/svg/login/background_dashboard_timetrack.png");
            return Request.Url.Scheme + "://" + Request.Url.Authority + relative;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>Define o título da página (&lt;title&gt;)</summary>
    private void AddMetaTag(string tagName, string content)
    {
        if (String.Equals(tagName, "title", StringComparison.OrdinalIgnoreCase))
        {
            Page.Title = content;
        }
    }

    /// <summary>Adiciona meta tag &lt;meta name="..." content="..." /&gt;</summary>
    private void AddMetaName(string name, string content)
    {
        // Null or whitespace content emits nothing, so optional tags such as twitter:site
        // disappear when unset.
        if (string.IsNullOrWhiteSpace(content)) return;
        
        LiteralControl metaTag = new LiteralControl(
            "<meta name=\"" + HttpUtility.HtmlAttributeEncode(name) + "\" content=\"" + HttpUtility.HtmlAttributeEncode(content) + "\" />\n"
        );
        phMeta.Controls.Add(metaTag);
    }

    /// <summary>Adiciona meta tag &lt;meta http-equiv="..." content="..." /&gt;</summary>
    private void AddMetaHttpEquiv(string httpEquiv, string content)
    {
        if (string.IsNullOrWhiteSpace(content)) return;
        
        LiteralControl metaTag = new LiteralControl(
            "<meta http-equiv=\"" + HttpUtility.HtmlAttributeEncode(httpEquiv) + "\" content=\"" + HttpUtility.HtmlAttributeEncode(content) + "\" />\n"
        );
        phMeta.Controls.Add(metaTag);
    }

    /// <summary>Adiciona charset UTF-8</summary>
    private void AddMetaCharset()
    {
        LiteralControl metaTag = new LiteralControl(
            "<meta charset=\"UTF-8\" />\n"
        );
        phMeta.Controls.Add(metaTag);
    }

    /// <summary>Adiciona meta tag OpenGraph &lt;meta property="og:..." content="..." /&gt;</summary>
    private void AddMetaProperty(string property, string content)
    {
        if (string.IsNullOrWhiteSpace(content)) return;
        
        LiteralControl metaTag = new LiteralControl(
            "<meta property=\"" + HttpUtility.HtmlAttributeEncode(property) + "\" content=\"" + HttpUtility.HtmlAttributeEncode(content) + "\" />\n"
        );
        phMeta.Controls.Add(metaTag);
    }

    /// <summary>Adiciona link &lt;link rel="..." href="..." /&gt; (ex: canonical)</summary>
    private void AddLinkRel(string rel, string href)
    {
        if (string.IsNullOrWhiteSpace(href)) return;
        
        LiteralControl link = new LiteralControl(
            "<link rel=\"" + HttpUtility.HtmlAttributeEncode(rel) + "\" href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\" />\n"
        );
        phMeta.Controls.Add(link);
    }

    /// <summary>Adiciona link &lt;link rel="..." href="..." type="..." /&gt; (com MIME type)</summary>
    private void AddLinkRelWithType(string rel, string href, string type)
    {
        if (string.IsNullOrWhiteSpace(href)) return;
        
        LiteralControl link = new LiteralControl(
            "<link rel=\"" + HttpUtility.HtmlAttributeEncode(rel) + "\" href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\" type=\"" + HttpUtility.HtmlAttributeEncode(type) + "\" />\n"
        );
        phMeta.Controls.Add(link);
    }

    /// <summary>Adiciona um link CSS com caminho resolvido para rootpath</summary>
    private void AddStylesheet(string href)
    {
        if (string.IsNullOrWhiteSpace(href)) return;
        string resolved = ResolveUrl(href);
        LiteralControl link = new LiteralControl(
            "<link rel=\"stylesheet\" href=\"" + HttpUtility.HtmlAttributeEncode(resolved) + "\" />\n"
        );
        phMeta.Controls.Add(link);
    }

    /// <summary>
    /// Regista no cliente um &lt;link&gt; para o CSS indicado.
    /// </summary>
    private void RegisterBrandCssClient(string href)
    {
        string resolved = ResolveUrl(href);
        // Regista uma única vez
        string scriptKey = "brand_access_css";
        // The fixed key keeps the link from being injected more than once per page, whatever href
        // is passed.
        if (!Page.ClientScript.IsStartupScriptRegistered(scriptKey))
        {
            string js = "(function(){var l=document.createElement('link');l.rel='stylesheet';l.href='" + HttpUtility.JavaScriptStringEncode(resolved) + "';document.head.appendChild(l);})();";
            Page.ClientScript.RegisterStartupScript(GetType(), scriptKey, js, true);
        }
    }

    #endregion
}
