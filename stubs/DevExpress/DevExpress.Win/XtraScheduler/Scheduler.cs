// Stand-in for DevExpress.XtraScheduler (DevExpress WinForms) over a ListView: the scheduler lists the
// appointments of its storage (start, end, subject), from the storage's items or from its data source
// (Appointment objects, or rows read through the mappings), and its selection gives
// SelectedAppointments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraScheduler
{
    public enum SchedulerViewType { Day, Week, Month, Timeline, WorkWeek, Gantt, FullWeek, Agenda, Year }

    public class TimeOfDayInterval
    {
        public TimeOfDayInterval(TimeSpan start, TimeSpan end)
        {
            Start = start;
            End = end;
        }

        public TimeSpan Start { get; }
        public TimeSpan End { get; }
    }

    public class Appointment
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Subject { get; set; } = "";
        public string Description { get; set; } = "";
    }

    public class AppointmentCollection : CollectionBase, IEnumerable<Appointment>
    {
        internal event EventHandler Changed;

        public Appointment this[int index] => (Appointment)List[index];
        public int Add(Appointment appointment) => List.Add(appointment);

        protected override void OnInsertComplete(int index, object value) => Changed?.Invoke(this, EventArgs.Empty);
        protected override void OnRemoveComplete(int index, object value) => Changed?.Invoke(this, EventArgs.Empty);
        protected override void OnClearComplete() => Changed?.Invoke(this, EventArgs.Empty);

        public new IEnumerator<Appointment> GetEnumerator() => InnerList.Cast<Appointment>().GetEnumerator();
        IEnumerator<Appointment> IEnumerable<Appointment>.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The data source fields an appointment's values come from.</summary>
    public class AppointmentMappingInfo
    {
        public string Start { get; set; } = "";
        public string End { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Description { get; set; } = "";
    }

    public class AppointmentStorage
    {
        private object dataSource;

        internal AppointmentStorage() { Items.Changed += (s, e) => Changed?.Invoke(this, EventArgs.Empty); }

        internal event EventHandler Changed;

        public AppointmentCollection Items { get; } = new AppointmentCollection();
        public AppointmentMappingInfo Mappings { get; } = new AppointmentMappingInfo();

        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The stored items and the data source's rows.</summary>
        internal IEnumerable<Appointment> All()
        {
            foreach (var a in Items) yield return a;
            if (!(ListBindingHelper.GetList(dataSource) is IEnumerable rows)) yield break;
            foreach (var row in rows)
            {
                if (row is Appointment appointment) { yield return appointment; continue; }
                yield return new Appointment
                {
                    Start = Field(row, Mappings.Start) is DateTime start ? start : default,
                    End = Field(row, Mappings.End) is DateTime end ? end : default,
                    Subject = Field(row, Mappings.Subject)?.ToString() ?? "",
                    Description = Field(row, Mappings.Description)?.ToString() ?? "",
                };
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
    }

    public class SchedulerControl : ListView
    {
        private SchedulerStorage storage;

        public SchedulerControl()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            Columns.Add("Start", 130);
            Columns.Add("End", 130);
            Columns.Add("Subject", 260);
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

        public AppointmentStorage Appointments => storage?.Appointments;
        public SchedulerViewRepository Views { get; } = new SchedulerViewRepository();
        public DayView DayView => Views.DayView;
        public SchedulerOptionsView OptionsView { get; } = new SchedulerOptionsView();
        public SchedulerOptionsNavigation OptionsNavigation { get; } = new SchedulerOptionsNavigation();
        /// <summary>
        /// The view type is only stored: the list shows the same rows whatever it holds, whereas
        /// DevExpress's SchedulerControl switches to the day, week, month or other view it names.
        /// </summary>
        public SchedulerViewType ActiveViewType { get; set; } = SchedulerViewType.Day;

        /// <summary>The appointments of the selected rows.</summary>
        public AppointmentBaseCollection SelectedAppointments => new AppointmentBaseCollection(SelectedItems.Cast<ListViewItem>().Select(i => (Appointment)i.Tag));

        /// <summary>Declared for handlers that restyle appointments; the list draws its rows itself and does not raise it.</summary>
        public event CustomDrawObjectEventHandler CustomDrawAppointment;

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
        public MonthView MonthView { get; } = new MonthView();
    }

    public class DayView
    {
        /// <summary>
        /// VisibleTime is only stored and filters nothing, so the list shows appointments at any
        /// hour; DevExpress's day view shows only this range of the day.
        /// </summary>
        public TimeOfDayInterval VisibleTime { get; set; } = new TimeOfDayInterval(TimeSpan.Zero, TimeSpan.FromDays(1));
    }

    public partial class MonthView
    {
    }

    public partial class SchedulerOptionsView
    {
    }

    public class SchedulerOptionsNavigation
    {
        public bool RippleAnimationEnabled { get; set; } = true;
    }

    /// <summary>A scheduler part being painted; DrawDefault paints it the standard way.</summary>
    public class CustomDrawObjectEventArgs : EventArgs
    {
        private readonly Action drawDefault;

        public CustomDrawObjectEventArgs(object objectInfo, Action drawDefault)
        {
            ObjectInfo = objectInfo;
            this.drawDefault = drawDefault;
        }

        public object ObjectInfo { get; }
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
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
