/*
 * Describes how one employee is set up on one device: the link and device ids, one flag per
 * credential kind and a nullable date of the last movement.
 */
using System;

namespace track.application.ViewModels
{
	public class EmployeeTerminalViewModel
	{
		public Guid IdUsersInDevice { get; set; }
		public Guid IdDevice { get; set; }
		public bool HasPassword { get; set; }
		public bool HasCard { get; set; }
		public bool HasFingerPrint { get; set; }
		public bool HasFace { get; set; }
		public bool HasPalm { get; set; }
		public bool HasFaceVisibleLight { get; set; }
		public bool HasBiophoto { get; set; }
		public DateTime? LastMovementDate { get; set; }
	}
}
