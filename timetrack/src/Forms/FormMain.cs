using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using time.track.Construction;
using track.domain.Entities;

namespace time.track
{
    /// <summary>
    /// The main window: a menu of the screens on the left, the open screen in panelControlMain, and
    /// what the screens call on it (language texts, the logged user, the services, the department
    /// list, the undo list).
    /// </summary>
    public partial class FormMain : XtraForm
    {
        public static FormMain Instance { get; private set; }

        private readonly Parametro appPar;
        private readonly global::track.composition.Logic logic;

        public PanelControl panelControlMain;
        public FlowLayoutPanel panelMenu;
        public SimpleButton simpleButtonUndo;

        /// <summary>Texts of the screens by key.</summary>
        public ResourceManager res => Resources.ResourceManager;
        public ResourceManager Resource => Resources.ResourceManager;
        /// <summary>Texts of the screens by number.</summary>
        public LanguageWords fmLanguage { get; } = new LanguageWords();

        public Credentials credentials { get; }
        public ServiceContainer container { get; }
        public CommandDispatcher CommandDispatcher { get; }
        public CatalogResources CatalogResources { get; }
        public bool changedSinceLastSave;

        /// <summary>The task-management units screen: its rows, their staged changes, its alerts.</summary>
        public BindingSource bindingSourceUnidadeGestao { get; } = new BindingSource();
        public TaskManagementUnitBLL unitTaskManagementBLL { get; }
        public DevExpress.XtraBars.Alerter.AlertControl alertControlMessage { get; } = new DevExpress.XtraBars.Alerter.AlertControl();
        /// <summary>The window that shows the alerts (this one).</summary>
        public FormMain main => this;

        /// <summary>The departments, kept as the department screen saves them.</summary>
        public List<DepartmentDto> Departments { get; private set; }
        public List<UndoStep> UndoList { get; } = new List<UndoStep>();

        /// <summary>The screen shown in panelControlMain.</summary>
        public Control CurrentScreen { get; private set; }

        public FormMain(Parametro appPar)
        {
            Instance = this;
            this.appPar = appPar;
            logic = Parametro.appLogic.Logic;
            appPar?.SetMainReference(this);
            credentials = Credentials.Current ?? new Credentials();
            container = new ServiceContainer(logic);
            CatalogResources = new CatalogResources(logic);
            CommandDispatcher = new CommandDispatcher(CatalogResources);
            unitTaskManagementBLL = new TaskManagementUnitBLL(logic);
            Departments = CatalogResources.Departments.GetAll();
            // The compiled texts keep one of the keys that differ only in case (EMPLOYEE and Employee, ID and id): each is found whatever its case.
            Resources.ResourceManager.IgnoreCase = true;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            panelControlMain = new ScreenPanel { Dock = DockStyle.Fill, Name = "panelControlMain" };
            panelMenu = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 200, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Name = "panelMenu" };
            simpleButtonUndo = new SimpleButton { Name = "simpleButtonUndo", Text = Resources.ResourceManager.GetString("Undo"), Enabled = false, Width = 190 };
            simpleButtonUndo.Click += (s, e) => Undo();
            AddMenu("Skills", () => OpenSkills());
            AddMenu("OperationalRequirements", () => OpenOperationalRequirements());
            AddMenu("TaskManagementProfiles", () => OpenTaskManagementProfiles());
            AddMenu("TaskManagementUnits", () => OpenTaskManagementUnits());
            AddMenu("Departments", () => OpenDepartments());
            AddMenu("CostCenters", () => OpenCostCenters());
            AddAdministrationScreensMenu();
            AddIntegrationScreensMenu();
            panelMenu.Controls.Add(simpleButtonUndo);
            Controls.Add(panelControlMain);
            Controls.Add(panelMenu);
            Text = Parametro.appParameters?.BrandAppName ?? "timetrack";
            Width = 1024;
            Height = 700;
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void AddMenu(string key, Action open)
        {
            var button = new SimpleButton { Name = "simpleButton" + key, Text = Resources.ResourceManager.GetString(key) ?? key, Width = 190 };
            button.Click += (s, e) => open();
            panelMenu.Controls.Add(button);
        }

        /// <summary>Shows a screen in the main panel in place of the one open (the open one again when it is that screen).</summary>
        public void OpenForm(Control screen, string caption, bool refresh)
        {
            if (screen != CurrentScreen)
            {
                closePaginaPrincipal();
            }
            screen.Dock = DockStyle.Fill;
            panelControlMain.Controls.Add(screen);
            screen.Show();
            CurrentScreen = screen;
            if (!string.IsNullOrEmpty(caption))
            {
                Text = caption;
            }
            if (refresh)
            {
                screen.Refresh();
            }
        }

        /// <summary>Closes the screen shown in the main panel.</summary>
        public void closePaginaPrincipal()
        {
            if (CurrentScreen != null)
            {
                panelControlMain.Controls.Remove(CurrentScreen);
                CurrentScreen.Dispose();
                CurrentScreen = null;
            }
        }

        public AuxiliarTableSkills OpenSkills()
        {
            var screen = new AuxiliarTableSkills();
            screen.setFormMainReference(this);
            OpenForm(screen, Resources.ResourceManager.GetString("Skills"), false);
            screen.bindSkillTable(true);
            return screen;
        }

        public AuxiliarTableOperationalRequirements OpenOperationalRequirements()
        {
            var screen = new AuxiliarTableOperationalRequirements();
            screen.setFormMainReference(this);
            OpenForm(screen, Resources.ResourceManager.GetString("OperationalRequirements"), false);
            screen.bindOperationalRequirementsTable(true);
            return screen;
        }

        public AuxiliarTableTaskManagementProfiles OpenTaskManagementProfiles()
        {
            var screen = new AuxiliarTableTaskManagementProfiles();
            screen.setFormMainReference(this);
            OpenForm(screen, Resources.ResourceManager.GetString("TaskManagementProfiles"), false);
            screen.bindTaskManagementProfileTable(true);
            return screen;
        }

        public AuxiliarTableTaskManagementUnits OpenTaskManagementUnits()
        {
            var screen = new AuxiliarTableTaskManagementUnits();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            screen.bindingList = new System.ComponentModel.BindingList<TaskManagementUnitDto>(unitTaskManagementBLL.GetAll());
            OpenForm(screen, Resources.ResourceManager.GetString("TaskManagementUnits"), false);
            bindingSourceUnidadeGestao.DataSource = screen.bindingList;
            screen.ShowRows(bindingSourceUnidadeGestao);
            return screen;
        }

        public DepartmentsEdit OpenDepartments()
        {
            var screen = new DepartmentsEdit();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.ResourceManager.GetString("Departments"), true);
            return screen;
        }

        public CostCentersEdit OpenCostCenters()
        {
            var screen = new CostCentersEdit();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            OpenForm(screen, Resources.ResourceManager.GetString("CostCenters"), true);
            return screen;
        }

        /// <summary>Fills a department tree from the stored departments, each node under its father, the record in its Tag.</summary>
        public void departmentRefresh(TreeList treeList)
        {
            Departments = CatalogResources.Departments.GetAll();
            treeList.BeginUpdate();
            treeList.Nodes.Clear();
            AppendDepartments(treeList, null, null);
            treeList.EndUpdate();
            if (treeList.Nodes.Count > 0)
            {
                treeList.FocusedNode = treeList.Nodes[0];
            }
        }

        private void AppendDepartments(TreeList treeList, TreeListNode parent, Guid? idFather)
        {
            foreach (DepartmentDto department in Departments.Where(d => (d.IdFather ?? Guid.Empty) == (idFather ?? Guid.Empty)))
            {
                TreeListNode node = treeList.AppendNode(null, parent);
                node.Tag = department;
                node.SetValue("id", department.Id);
                node.SetValue("name", department.Name);
                node.SetValue("description", department.Description);
                node.SetValue("code", department.Code);
                node.SetValue("css", "treelistNormalRow");
                AppendDepartments(treeList, node, department.Id);
            }
        }

        /// <summary>Keeps the department list as a screen saved it: replaced by id, or added.</summary>
        public void updateDepartments(DepartmentDto department, bool save)
        {
            int index = Departments.FindIndex(d => d.Id == department.Id);
            if (index >= 0)
            {
                Departments[index] = department;
            }
            else
            {
                Departments.Add(department);
            }
        }

        public void showMessageBox(string key, MessageBoxIcon icon)
        {
            XtraMessageBox.Show(res.GetString(key) ?? key, res.GetString("Attention"), MessageBoxButtons.OK, icon);
        }

        #region Undo

        private readonly List<UndoStep> pendingUndo = new List<UndoStep>();
        private readonly List<Guid> dependencyIds = new List<Guid>();
        private global::DevUtils.Enums.DeviceElement dependencyElement;

        /// <summary>Before a delete: the stored record, to be put back by Undo.</summary>
        public void CreateUndoForDelete(Guid id, enums.UndoObjectType objectType)
        {
            var department = CatalogResources.Departments.GetById(id);
            if (department != null)
            {
                pendingUndo.Add(new UndoStep(objectType, department, deleted: true));
            }
        }

        /// <summary>Before or after an edit: the stored record as it was before the edit.</summary>
        public void CreateUndoForSavedInEdit(Guid id, CommandDispatcher dispatcher, string resource, enums.UndoObjectType objectType)
        {
            var department = Departments.FirstOrDefault(d => d.Id == id);
            if (department != null)
            {
                pendingUndo.Add(new UndoStep(objectType, department, deleted: false));
            }
        }

        /// <summary>The steps taken by the last save become the undo list.</summary>
        public void clearUnusedUndoSteps()
        {
            UndoList.AddRange(pendingUndo);
            pendingUndo.Clear();
            simpleButtonUndo.Enabled = UndoList.Count > 0;
        }

        /// <summary>Puts back the last department saved or deleted.</summary>
        public void Undo()
        {
            if (UndoList.Count == 0)
            {
                return;
            }
            UndoStep step = UndoList[UndoList.Count - 1];
            UndoList.RemoveAt(UndoList.Count - 1);
            var department = (DepartmentDto)step.Record;
            department.DeletedAt = null;
            CatalogResources.Departments.Save(department);
            updateDepartments(department, true);
            simpleButtonUndo.Enabled = UndoList.Count > 0;
            CurrentScreen?.Refresh();
        }

        public void prepareEvaluateDependencies(global::DevUtils.Enums.DeviceElement element, ArrayList ids, enums.UndoObjectType objectType)
        {
            dependencyElement = element;
            dependencyIds.Clear();
            dependencyIds.AddRange(ids.Cast<Guid>());
        }

        /// <summary>
        /// The elements that still use what is to be deleted, as a bit mask of DeviceElement: a
        /// department with employees in it sets the Department bit.
        /// </summary>
        public int evaluateDependencies(ref string text)
        {
            int result = 0;
            if (dependencyElement == global::DevUtils.Enums.DeviceElement.Department)
            {
                foreach (Guid id in dependencyIds)
                {
                    int employees = logic.CrudService.GetByColumn<EmployeeDto>(id, "IdDepartment").Count(e => e.DeletedAt == null);
                    if (employees > 0)
                    {
                        result |= (int)global::DevUtils.Enums.DeviceElement.Department;
                        text += id + ": " + employees + Environment.NewLine;
                    }
                }
            }
            return result;
        }

        #endregion
    }

    /// <summary>
    /// The panel the screens are shown in. Mono's WinForms calls Refresh on every control when a modal
    /// dialog disables and re-enables the window, where .NET only disables the window; the screens
    /// override Refresh to reload their data (and lose the focused row), so the panel does not pass
    /// the window's enabled toggle on to them.
    /// </summary>
    public class ScreenPanel : PanelControl
    {
        protected override void OnParentEnabledChanged(EventArgs e)
        {
        }
    }

    /// <summary>One undo step: the record as it was stored before a save or a delete.</summary>
    public class UndoStep
    {
        public UndoStep(enums.UndoObjectType objectType, object record, bool deleted)
        {
            ObjectType = objectType;
            Record = record;
            Deleted = deleted;
        }

        public enums.UndoObjectType ObjectType { get; }
        public object Record { get; }
        public bool Deleted { get; }
    }

    /// <summary>The logged user, set by the login.</summary>
    public class Credentials
    {
        public static Credentials Current { get; set; }

        public string userId { get; set; }
        public string userName { get; set; }
    }

    /// <summary>Texts of the screens by number ("Word" + number in Resources).</summary>
    public class LanguageWords
    {
        public string GetWord(int number)
        {
            return Resources.ResourceManager.GetString("Word" + number) ?? string.Empty;
        }
    }
}
