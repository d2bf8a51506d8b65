// Stand-in for DevExpress.XtraScheduler (DevExpress WinForms) over a ListView: the scheduler lists the
// appointments of its storage (start, end, subject), from the storage's items or from its data source
// through the mappings, and its selection gives SelectedAppointments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraScheduler
{
    public enum SchedulerViewType { Day, Week, Month, Timeline, WorkWeek, Gantt, FullWeek, Agenda, Year }
    public enum AppointmentType { Normal, Pattern, Occurrence, ChangedOccurrence, DeletedOccurrence }

    public class TimeOfDayInterval
    {
        public TimeOfDayInterval() { }
        public TimeOfDayInterval(TimeSpan start, TimeSpan end)
        {
            Start = start;
            End = end;
        }
        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }
        public TimeSpan Duration => End - Start;
    }

    public class Appointment
    {
        public Appointment() { }
        public Appointment(DateTime start, DateTime end) { Start = start; End = end; }
        public Appointment(DateTime start, DateTime end, string subject) : this(start, end) { Subject = subject; }

        public object Id { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public TimeSpan Duration { get => End - Start; set => End = Start + value; }
        public string Subject { get; set; } = "";
        public string Description { get; set; } = "";
        public string Location { get; set; } = "";
        public bool AllDay { get; set; }
        public object LabelKey { get; set; }
        public object StatusKey { get; set; }
        public object ResourceId { get; set; }
        public AppointmentType Type { get; set; }
        public Dictionary<string, object> CustomFields { get; } = new Dictionary<string, object>();
        internal object SourceObject { get; set; }
    }

    public class AppointmentCollection : CollectionBase, IEnumerable<Appointment>
    {
        internal event EventHandler Changed;

        public Appointment this[int index] => (Appointment)List[index];
        public int Add(Appointment appointment) => List.Add(appointment);
        public void AddRange(Appointment[] appointments) { foreach (var a in appointments) List.Add(a); }
        public void Remove(Appointment appointment) => List.Remove(appointment);
        public bool Contains(Appointment appointment) => List.Contains(appointment);

        protected override void OnInsertComplete(int index, object value) => Changed?.Invoke(this, EventArgs.Empty);
        protected override void OnRemoveComplete(int index, object value) => Changed?.Invoke(this, EventArgs.Empty);
        protected override void OnClearComplete() => Changed?.Invoke(this, EventArgs.Empty);

        public new IEnumerator<Appointment> GetEnumerator() => InnerList.Cast<Appointment>().GetEnumerator();
        IEnumerator<Appointment> IEnumerable<Appointment>.GetEnumerator() => GetEnumerator();
    }

    public class AppointmentMappingInfo
    {
        public string AppointmentId { get; set; } = "";
        public string Start { get; set; } = "";
        public string End { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Description { get; set; } = "";
        public string Location { get; set; } = "";
        public string AllDay { get; set; } = "";
        public string Label { get; set; } = "";
        public string Status { get; set; } = "";
        public string ResourceId { get; set; } = "";
        public string Type { get; set; } = "";
    }

    public class AppointmentStorage
    {
        private object dataSource;

        internal AppointmentStorage() { Items.Changed += (s, e) => Changed?.Invoke(this, EventArgs.Empty); }

        internal event EventHandler Changed;

        public AppointmentCollection Items { get; } = new AppointmentCollection();
        public AppointmentMappingInfo Mappings { get; } = new AppointmentMappingInfo();
        public int Count => All().Count();

        /// <summary>Rows read as appointments: Appointment objects as they are, other rows through Mappings.</summary>
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public Appointment CreateAppointment(AppointmentType type) => new Appointment { Type = type };
        public Appointment CreateAppointment(AppointmentType type, DateTime start, DateTime end) => new Appointment(start, end) { Type = type };
        public int Add(Appointment appointment) => Items.Add(appointment);

        /// <summary>The stored items and the data source's rows.</summary>
        internal IEnumerable<Appointment> All()
        {
            foreach (var a in Items) yield return a;
            if (!(ListBindingHelper.GetList(dataSource) is IEnumerable rows)) yield break;
            foreach (var row in rows)
            {
                if (row is Appointment appointment) { yield return appointment; continue; }
                var a = new Appointment { SourceObject = row };
                if (Field(row, Mappings.Start) is DateTime start) a.Start = start;
                if (Field(row, Mappings.End) is DateTime end) a.End = end;
                a.Subject = Field(row, Mappings.Subject)?.ToString() ?? "";
                a.Description = Field(row, Mappings.Description)?.ToString() ?? "";
                a.Location = Field(row, Mappings.Location)?.ToString() ?? "";
                a.AllDay = Field(row, Mappings.AllDay) is bool allDay && allDay;
                a.LabelKey = Field(row, Mappings.Label);
                a.StatusKey = Field(row, Mappings.Status);
                a.Id = Field(row, Mappings.AppointmentId);
                yield return a;
            }
        }

        private static object Field(object row, string member)
            => string.IsNullOrEmpty(member) ? null : TypeDescriptor.GetProperties(row).Find(member, true)?.GetValue(row);
    }

    public class SchedulerStorage : Component
    {
        public SchedulerStorage() { }
        public SchedulerStorage(IContainer container) { container?.Add(this); }

        public AppointmentStorage Appointments { get; } = new AppointmentStorage();
        public ResourceStorage Resources { get; } = new ResourceStorage();
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public Appointment CreateAppointment(AppointmentType type) => Appointments.CreateAppointment(type);
    }

    public class ResourceStorage
    {
        public object DataSource { get; set; }
    }

    public class SchedulerControl : ListView
    {
        private SchedulerStorage storage;
        private SchedulerViewType activeViewType = SchedulerViewType.Day;

        public SchedulerControl()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            Columns.Add("Start", 130);
            Columns.Add("End", 130);
            Columns.Add("Subject", 260);
            Views = new SchedulerViewRepository();
            Storage = new SchedulerStorage();
        }

        public SchedulerStorage Storage
        {
            get => storage;
            set
            {
                if (storage != null) storage.Appointments.Changed -= OnAppointmentsChanged;
                storage = value;
                if (storage != null) storage.Appointments.Changed += OnAppointmentsChanged;
                RefreshData();
            }
        }

        public SchedulerStorage DataStorage { get => Storage; set => Storage = value; }
        public AppointmentStorage Appointments => storage?.Appointments;
        public SchedulerViewRepository Views { get; }
        public DayView DayView => Views.DayView;
        public MonthView MonthView => Views.MonthView;
        public SchedulerOptionsView OptionsView { get; } = new SchedulerOptionsView();
        public SchedulerOptionsNavigation OptionsNavigation { get; } = new SchedulerOptionsNavigation();
        public SchedulerOptionsBehavior OptionsBehavior { get; } = new SchedulerOptionsBehavior();
        public DateTime Start { get; set; } = DateTime.Today;

        public SchedulerViewType ActiveViewType
        {
            get => activeViewType;
            set
            {
                if (activeViewType == value) return;
                activeViewType = value;
                ActiveViewChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The appointments of the selected rows.</summary>
        public AppointmentBaseCollection SelectedAppointments => new AppointmentBaseCollection(SelectedItems.Cast<ListViewItem>().Select(i => (Appointment)i.Tag));

        public event EventHandler ActiveViewChanged;
        public event CustomDrawObjectEventHandler CustomDrawAppointment;
        public event CustomDrawObjectEventHandler CustomDrawAppointmentBackground;
        public event CustomDrawObjectEventHandler CustomDrawDayHeader;

        public void GoToDate(DateTime date) => Start = date;
        public void GoToToday() => Start = DateTime.Today;

        /// <summary>Lists the storage's appointments again, in start order.</summary>
        public void RefreshData()
        {
            BeginUpdate();
            try
            {
                Items.Clear();
                if (storage == null) return;
                foreach (var a in storage.Appointments.All().OrderBy(a => a.Start))
                    Items.Add(new ListViewItem(new[] { a.Start.ToString("g"), a.End.ToString("g"), a.Subject }) { Tag = a });
            }
            finally { EndUpdate(); }
        }

        private void OnAppointmentsChanged(object sender, EventArgs e) => RefreshData();
    }

    public class AppointmentBaseCollection : ReadOnlyCollectionBase, IEnumerable<Appointment>
    {
        internal AppointmentBaseCollection(IEnumerable<Appointment> appointments) { foreach (var a in appointments) InnerList.Add(a); }
        public Appointment this[int index] => (Appointment)InnerList[index];
        public new IEnumerator<Appointment> GetEnumerator() => InnerList.Cast<Appointment>().GetEnumerator();
        IEnumerator<Appointment> IEnumerable<Appointment>.GetEnumerator() => GetEnumerator();
    }

    public class SchedulerViewRepository
    {
        public DayView DayView { get; } = new DayView();
        public WorkWeekView WorkWeekView { get; } = new WorkWeekView();
        public WeekView WeekView { get; } = new WeekView();
        public MonthView MonthView { get; } = new MonthView();
        public TimelineView TimelineView { get; } = new TimelineView();
    }

    public class SchedulerViewBase
    {
        public bool Enabled { get; set; } = true;
        public string DisplayName { get; set; } = "";
        public AppointmentDisplayOptions AppointmentDisplayOptions { get; } = new AppointmentDisplayOptions();
    }

    public class AppointmentDisplayOptions
    {
        public bool ShowRecurrence { get; set; } = true;
        public bool ShowReminder { get; set; } = true;
    }

    public class DayView : SchedulerViewBase
    {
        public TimeOfDayInterval VisibleTime { get; set; } = new TimeOfDayInterval(TimeSpan.Zero, TimeSpan.FromDays(1));
        public TimeOfDayInterval WorkTime { get; set; } = new TimeOfDayInterval(TimeSpan.FromHours(9), TimeSpan.FromHours(18));
        public bool ShowWorkTimeOnly { get; set; }
        public bool ShowAllDayArea { get; set; } = true;
        public int DayCount { get; set; } = 1;
    }

    public class WorkWeekView : DayView
    {
    }

    public class WeekView : SchedulerViewBase
    {
    }

    public class MonthView : SchedulerViewBase
    {
        public int WeekCount { get; set; } = 5;
        public bool CompressWeekend { get; set; } = true;
        public bool ShowWeekend { get; set; } = true;
    }

    public class TimelineView : SchedulerViewBase
    {
    }

    public class SchedulerOptionsView
    {
        public bool ShowOnlyResourceAppointments { get; set; }
        public FirstDayOfWeek FirstDayOfWeek { get; set; }
        public AppointmentDisplayOptions AppointmentDisplayOptions { get; } = new AppointmentDisplayOptions();
    }

    public enum FirstDayOfWeek { System, Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }

    public class SchedulerOptionsNavigation
    {
        public bool RippleAnimationEnabled { get; set; } = true;
    }

    public class SchedulerOptionsBehavior
    {
        public bool ShowRemindersForm { get; set; } = true;
    }

    /// <summary>A scheduler part being painted; DrawDefault paints it the standard way.</summary>
    public class CustomDrawObjectEventArgs : EventArgs
    {
        private readonly Action drawDefault;

        public CustomDrawObjectEventArgs(object objectInfo, Rectangle bounds, Action drawDefault)
        {
            ObjectInfo = objectInfo;
            Bounds = bounds;
            this.drawDefault = drawDefault;
        }

        public object ObjectInfo { get; }
        public Rectangle Bounds { get; }
        public bool Handled { get; set; }
        public void DrawDefault() => drawDefault?.Invoke();
    }

    public delegate void CustomDrawObjectEventHandler(object sender, CustomDrawObjectEventArgs e);
}

namespace DevExpress.XtraScheduler.Drawing
{
    /// <summary>Stand-in for DevExpress.XtraScheduler.Drawing.AppointmentViewInfo: an appointment as drawn.</summary>
    public class AppointmentViewInfo
    {
        public AppointmentViewInfo(Appointment appointment) { Appointment = appointment; }
        public Appointment Appointment { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public Rectangle Bounds { get; set; }
    }
}
