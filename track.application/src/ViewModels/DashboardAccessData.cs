/*
 * Bundles the data for one access dashboard as a set of row lists plus a flag for device-event
 * viewing. Every list starts empty, so consumers can iterate without null checks.
 */
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.ViewModels
{
    public sealed class DashboardAccessData
    {
        /// <summary>
        /// Kept beside DeviceEvents. This class does not link the two; filling or hiding that list
        /// is up to the code that builds it.
        /// </summary>
        public bool CanViewDeviceEvents { get; set; }
        public List<DashboardMovementRowViewModel> Movements { get; set; } = new List<DashboardMovementRowViewModel>();
        public List<DashboardBirthdayRowViewModel> Birthdays { get; set; } = new List<DashboardBirthdayRowViewModel>();
        public List<DashboardWarningRowViewModel> Warnings { get; set; } = new List<DashboardWarningRowViewModel>();
        public List<DashboardDeviceRowViewModel> Devices { get; set; } = new List<DashboardDeviceRowViewModel>();
        public List<DashboardDeviceEventRowViewModel> DeviceEvents { get; set; } = new List<DashboardDeviceEventRowViewModel>();
        public List<DashboardDeviceCommandRowViewModel> Commands { get; set; } = new List<DashboardDeviceCommandRowViewModel>();
        public List<NewDto> News { get; set; } = new List<NewDto>();
    }
}
