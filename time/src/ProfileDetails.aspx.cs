/*
 * Code-behind for a page that creates, copies or edits a role (profile) and the functions it
 * grants. On first load it builds a tree of functions from their translated names, and when the
 * query string names a role it fills the fields and checks that role's functions. On save it
 * validates the name. It then either adds a new role with one link row per checked function, or
 * updates the role and inserts or deletes link rows from the difference between the checked tree
 * nodes and the role's stored functions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class ProfileDetails : BasePageExtended
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // When access is refused nothing below runs, so neither the tree nor the fields are set
        // up.
        if (!ValidateUserAccess()) return;

        // The tree and fields are built only on the first request; callbacks and postbacks skip
        // this, so later handlers work with the tree as it stands after that first build.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Profile", "");

            loadLanguageResources();

            loadTreeProfile();

            var create = Request.QueryString["idRoles"] == null;

            // idCopy is checked first, so when both keys are present the copied role is shown.
            // Either value must be a GUID string or the Guid constructor throws.
            if (Request.QueryString["idCopy"] != null)
            {
                var idRoles = new Guid(Request.QueryString["idCopy"]);
                // If no role has that id, FirstOrDefault gives null and BindProfile leaves the
                // page empty.
                BindProfile(AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == idRoles));
            }
            else if (!create)
            {
                var idRoles = new Guid(Request.QueryString["idRoles"]);
                BindProfile(AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == idRoles));
            }
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Settings, Resources.Localization.Resx.Profiles);
        SetActiveMenuItems("ParentSettings", "Profiles");
        this.PageHeaderLabel.Text = Resources.Localization.Resx.Profile;
        this.ASPxLabelname.Text = Resources.Localization.Resx.Name + ":";
        this.ASPxLabelDescription.Text = Resources.Localization.Resx.Description + ":";
        this.ASPxLabel9.Text = Resources.Localization.Resx.Profile + ":";
        this.ButtonAdd.Text = Resources.Localization.Resx.Save;
        this.ASPxButtonBack.Text = Resources.Localization.Resx.Return;
        this.ASPxCheckBoxOnlyIsData.Text = Resources.Localization.Resx.SeeYourDataOnly;
    }

    /// <summary>
    /// Builds the tree from each function's translated name, where " - " separates levels. For
    /// example, "Reports - Hours" becomes a group "Reports" holding a leaf "Hours". Leaf nodes
    /// carry the function id as their Name and group nodes carry "group_" plus the slash-joined
    /// path, which is how later code tells them apart.
    /// </summary>
    private void loadTreeProfile()
    {
        // Clearing first lets the method be called again without duplicating nodes; every rebuilt
        // node starts unchecked.
        ASPxTreeView1.Nodes.Clear();

        // These names are compared after translation, so a function whose resource string matches
        // one of them is left out of the tree.
        var hiddenProfiles = new HashSet<string> { "Funcionário", "Gestor", "Total" };

        var translatedList =
            TimeTrackLogic.Logic.AuxiliarTables.Functions
                .Select(f =>
                {
                    var translated = f.Name;
                    // The resource key is the function id; when the lookup returns nothing or an
                    // empty string, the stored name is kept.
                    var resValue = Resources.Localization.Resx.ResourceManager.GetString(f.IdFunctions.ToString());
                    if (!string.IsNullOrEmpty(resValue))
                        translated = resValue;
                    return new { Function = f, TranslatedName = translated };
                })
                .Where(x => !hiddenProfiles.Contains(x.TranslatedName)) // << filtro
                .OrderBy(x => x.TranslatedName, StringComparer.OrdinalIgnoreCase)
                .ToList();

        foreach (var item in translatedList)
        {
            var pathParts = item.TranslatedName.Split(new[] { " - " }, StringSplitOptions.None);
            var nodes = ASPxTreeView1.Nodes;
            string currentPath = "";

            for (int i = 0; i < pathParts.Length; i++)
            {
                var part = pathParts[i].Trim();
                var isLast = i == pathParts.Length - 1;
                // For "Reports - Hours" the path becomes "Reports", then "Reports/Hours".
                currentPath += (i > 0 ? "/" : "") + part;

                TreeViewNode existing = null;
                foreach (TreeViewNode n in nodes)
                {
                    // Matching ignores case, so "reports" and "Reports" at the same level share
                    // one node.
                    if (string.Equals(n.Text, part, StringComparison.OrdinalIgnoreCase))
                    {
                        existing = n;
                        break;
                    }
                }

                if (existing != null)
                {
                    if (isLast)
                    {
                        // The matching node is already a group, so this function is added as its
                        // first child with the same text, keeping the group's "group_" name.
                        if (existing.Nodes.Count > 0)
                        {
                            var newChild = new TreeViewNode(existing.Text, item.Function.IdFunctions.ToString());
                            existing.Nodes.Insert(0, newChild);
                        }
                        else
                        {
                            // The matching node is a leaf, so its id is set to this function's id,
                            // replacing any id it held.
                            existing.Name = item.Function.IdFunctions.ToString();
                        }
                    }
                    else
                    {
                        // A leaf that now has to act as a group is split. Because names are
                        // sorted, "Reports" usually comes before "Reports - Hours", so the
                        // "Reports" leaf gets a copy of itself as first child and becomes the
                        // group "group_Reports".
                        if (Guid.TryParse(existing.Name, out var guid))
                        {
                            var oldNode = new TreeViewNode(existing.Text, existing.Name);
                            existing.Nodes.Insert(0, oldNode);
                            existing.Name = "group_" + currentPath;
                        }

                        nodes = existing.Nodes;
                        continue;
                    }
                }
                else
                {
                    // Only the last part gets the function id; every earlier part becomes a group
                    // named after the path so far.
                    var newNode = new TreeViewNode(part, isLast ? item.Function.IdFunctions.ToString() : "group_" + currentPath);
                    nodes.Add(newNode);
                    nodes = newNode.Nodes;
                }
            }
        }
    }

    protected void ASPxComboboxRoles_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Rebuilding replaces every node, so any checks made on the tree are lost.
        loadTreeProfile();
    }

    /// <summary>
    /// Fills the fields from the role and checks its functions; it expects the tree to be built
    /// already, since it only searches existing nodes.
    /// </summary>
    protected void BindProfile(RoleDto roleDto)
    {
        // Selecionar apenas as nodas que pertencem ao papel
        if (roleDto != null)
        {
            TextBoxName.Text = roleDto.Name;
            TextBoxDescription.Text = roleDto.Description;
            // OnlyIsData is stored as an int; only the value 1 checks the box.
            ASPxCheckBoxOnlyIsData.Checked = (roleDto.OnlyIsData == 1);

            foreach (var item in TimeTrackLogic.Logic.UserService.GetFunctionListDto(roleDto.IdRoles))
            {
                // Nodes are matched by id anywhere in the tree; functions with no node (such as
                // hidden ones) stay unchecked.
                TreeViewNode node = FindNodeByName(ASPxTreeView1.Nodes, item.IdFunctions.ToString());
                if (node != null)
                    node.Checked = true;
            }
        }
    }

    /// <summary>
    /// Depth-first search that returns the first node, in tree order, whose Name equals the given
    /// string exactly, or null when none does.
    /// </summary>
    private TreeViewNode FindNodeByName(TreeViewNodeCollection nodes, string name)
    {
        foreach (TreeViewNode node in nodes)
        {
            if (node.Name == name)
                return node;

            TreeViewNode found = FindNodeByName(node.Nodes, name);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Collects every node whose Name parses as a GUID, that is, every function leaf at any depth.
    /// Group nodes are skipped because of their "group_" prefix, so later calls to new
    /// Guid(node.Name) on these nodes do not fail.
    /// </summary>
    private List<TreeViewNode> GetAllFunctionNodes(TreeViewNodeCollection nodes)
    {
        var list = new List<TreeViewNode>();

        foreach (TreeViewNode node in nodes)
        {
            if (Guid.TryParse(node.Name, out _))
                list.Add(node);

            list.AddRange(GetAllFunctionNodes(node.Nodes));
        }

        return list;
    }

    protected void ButtonSaveProfile_Click(object sender, EventArgs e)
    {
        try
        {
            // campos obrigatórios
            bool incompleteData = false;
            string listById = "";

            TextBoxName.CssClass = "";
            // An empty name marks the field with a border class and adds it to the list in the
            // warning; nothing is saved.
            if (TextBoxName.Text == "") { listById += "</br> - " + Resources.Localization.Resx.Name; TextBoxName.CssClass = "fieldBorderStyle"; incompleteData = true; }

            if (incompleteData) { ShowAlertBox(Resources.Localization.Resx.RequiredFields + ":" + listById, "warning"); return; }

            var create = Request.QueryString["idRoles"] == null;
            var id = Conversions.GetGuid(Request.QueryString["idRoles"]);
            var copy = Request.QueryString["idCopy"] != null;

            // Create and copy both start from a new RoleDto, so a copy never overwrites the source
            // role.
            var roleDto = create || copy ? new RoleDto() : AuxiliarTables.Roles.FirstOrDefault(x => x.IdRoles == id);

            roleDto.Name = TextBoxName.Text;
            roleDto.Description = TextBoxDescription.Text;
            roleDto.OnlyIsData = ASPxCheckBoxOnlyIsData.Checked ? 1 : 0;

            // The function nodes are gathered once and used by both branches below.
            var nodes = GetAllFunctionNodes(ASPxTreeView1.Nodes);

            if (create || copy)
            {
                if (TimeTrackLogic.Logic.CrudService.Add(roleDto))
                {
                    // A new role only needs rows for checked functions; unchecked nodes have
                    // nothing to remove.
                    var nodesToInsert = nodes.Where(x => x.Checked)
                                             .ToList();

                    foreach (var node in nodesToInsert)
                    {
                        var functionRoleDto = new FunctionRoleDto()
                        {
                            IdFunctions = new Guid(node.Name),
                            IdRoles = roleDto.IdRoles
                        };

                        TimeTrackLogic.Logic.CrudService.Add(functionRoleDto);
                    }

                    //adicionar nova role na lista existente
                    TimeTrackLogic.Logic.AuxiliarTables.Roles.Add(roleDto);

                    // The role is added to the cached role list only when the first Add succeeds.
                    ShowAlertBox(Resources.Localization.Resx.PermissionsAddedWithSuccess, "success", "ProfileList.aspx");
                }
                else
                    ShowAlertBox(Resources.Localization.Resx.ErrorAddingNewPermissions, "error");
            }
            else
            {
                // The function links are changed only when the role update succeeds.
                if (TimeTrackLogic.Logic.CrudService.Update(roleDto))
                {
                    // The list is read again for this role, so the difference below is against
                    // the current database.
                    var idsSelected = new HashSet<Guid>(TimeTrackLogic.Logic.UserService.GetFunctionListDto(roleDto.IdRoles).Select(b => b.IdFunctions));

                    // Funcionalidades novas no form
                    var idsToInsert = nodes.Where(x => x.Checked && !idsSelected.Contains(new Guid(x.Name)))
                                           .Select(x => new Guid(x.Name))
                                           .ToList();

                    // Funcionalidades que existiam e foram desmarcadas
                    var idsToDelete = nodes.Where(x => !x.Checked && idsSelected.Contains(new Guid(x.Name)))
                                           .Select(x => new Guid(x.Name))
                                           .ToList();

                    // Inserir novos registros no banco
                    foreach (var idFunction in idsToInsert)
                    {
                        var functionRoleDto = new FunctionRoleDto()
                        {
                            IdFunctions = idFunction,
                            IdRoles = roleDto.IdRoles
                        };
                        TimeTrackLogic.Logic.CrudService.Add(functionRoleDto);
                    }

                    // Remover registros que foram desmarcados
                    if (idsToDelete.Count > 0)
                    {
                        // All link rows are loaded once and searched in memory for each function
                        // to remove, rather than queried once per function.
                        var allFunctionsRoles = TimeTrackLogic.Logic.CrudService.GetAll<FunctionRoleDto>().ToList();
                        foreach (var idFunction in idsToDelete)
                        {
                            var functionRoleDto = allFunctionsRoles
                                .FirstOrDefault(x => x.IdFunctions == idFunction && x.IdRoles == roleDto.IdRoles);

                            // A missing row is skipped instead of raising an error.
                            if (functionRoleDto != null)
                                TimeTrackLogic.Logic.CrudService.Delete<FunctionRoleDto>(functionRoleDto.IdFunctionsRoles);
                        }
                    }

                    ShowAlertBox(Resources.Localization.Resx.PermissionSuccessfullyUpdated, "success", "ProfileList.aspx");
                }
                else
                    ShowAlertBox(Resources.Localization.Resx.FailedToUpdatePermissions, "error");
            }
        }
        catch (Exception ex)
        {
            track.infrastructure.logging.AppLog.Log.Error("Erro in updating role: " + ex);
            // The error message uses the same create-or-copy test as the save logic to choose
            // between the add wording and the update wording.
            ShowAlertBox(Request.QueryString["idRoles"] == null || Request.QueryString["idCopy"] != null ? Resources.Localization.Resx.ErrorAddingNewPermissions : Resources.Localization.Resx.FailedToUpdatePermissions, "error");
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Leaves the page without saving.
        Response.Redirect("~/Users/ProfileList.aspx");
    }
}
