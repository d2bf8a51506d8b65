/*
 * Wraps an SsElementDto and a ScheduleDto and exposes chosen fields of each as flat properties
 * whose getters and setters pass straight through to the wrapped objects. The constructor creates
 * both objects so that these pass-through properties work on a fresh instance.
 */
using System;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class SsElementWithScheduleDto
{
    //----------------- construtor para construção dos valores padrões -------------------------
    public SsElementWithScheduleDto()
    {
        // Without these instances any pass-through getter or setter would throw
        // NullReferenceException; assigning null to SsElement or Schedule later brings that back.
        SsElement = new SsElementDto();
        Schedule = new ScheduleDto();
    }
    //------------------------------------------------------------------------------------------

    public SsElementDto SsElement { get; set; }
    public ScheduleDto Schedule { get; set; }

    public Guid IdSsElement
    {
        get
        {
            return SsElement.IdSsElement;
        }
        set
        {
            SsElement.IdSsElement = value;
        }
    }

    public Guid IdScheduleSequence
    {
        get
        {
            return SsElement.IdScheduleSequence;
        }
        set
        {
            SsElement.IdScheduleSequence = value;
        }
    }

    public Guid IdSchedule
    {
        get
        {
            return SsElement.IdSchedule;
        }
        set
        {
            SsElement.IdSchedule = value;
        }
    }

    public int Number
    {
        get
        {
            return SsElement.Number;
        }
        set
        {
            SsElement.Number = value;
        }
    }

    /// <summary>
    /// Setting ScheduleName changes the wrapped Schedule itself, so any other holder of the same
    /// ScheduleDto sees the new name.
    /// </summary>
    public string ScheduleName
    {
        get
        {
            return Schedule.Name;
        }
        set
        {
            Schedule.Name = value;
        }
    }
    public DateTime MinWorkHours
    {
        get
        {
            return Schedule.MinWorkHours;
        }
        set
        {
            Schedule.MinWorkHours = value;
        }
    }
    public DateTime ExitHour
    {
        get
        {
            return Schedule.ExitHour;
        }
        set
        {
            Schedule.ExitHour = value;
        }
    }
    public DateTime EntryHour
    {
        get
        {
            return Schedule.EntryHour;
        }
        set
        {
            Schedule.EntryHour = value;
        }
    }
}
