/*
 * Records login successes, login failures and logouts as rows in the audit log through the logic
 * context's CRUD service. Callers first build an AuthenticationAuditContext with one of the
 * factory methods. The desktop one reads IP, browser and device from the local machine; the web
 * ones take explicit values, normalize the user agent and infer the device when none is given.
 * That context goes to a Record method, and each one funnels into Write with a fixed action and
 * result pair. Write turns the context into an AuditLogDto via BuildAuditLog, and it logs any
 * exception from building or adding the row instead of letting it reach the caller.
 */
using System;
using Newtonsoft.Json;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.application.Services
{
	public static class AuthenticationAuditService
	{
		/// <summary>
		/// Every authentication row is filed under this table name, with RecordId holding the user
		/// id.
		/// </summary>
		public const string TableName = "Users";
		public const string OperationTypeAuthentication = "Authentication";
		public const string OperationResultSuccess = "Success";
		public const string OperationResultFailure = "Failure";
		/// <summary>
		/// Action values: a failed login uses LoginError with the Failure result, while login and
		/// logout both use the Success result.
		/// </summary>
		public const string ActionLogin = "Login";
		public const string ActionLoginError = "LoginError";
		public const string ActionLogout = "Logout";

		public static void RecordLoginSuccess(ILogicContext logic, AuthenticationAuditContext context)
		{
			Write(logic, context, ActionLogin, OperationResultSuccess);
		}

		public static void RecordLoginFailure(ILogicContext logic, AuthenticationAuditContext context)
		{
			Write(logic, context, ActionLoginError, OperationResultFailure);
		}

		public static void RecordLogout(ILogicContext logic, AuthenticationAuditContext context)
		{
			Write(logic, context, ActionLogout, OperationResultSuccess);
		}

		/// <summary>
		/// Only app and username are coalesced to empty here; pageName passes through and is
		/// coalesced later in BuildAuditLog.
		/// </summary>
		public static AuthenticationAuditContext CreateDesktopContext(
			string app,
			string username,
			Guid idUsers,
			Guid idEmployees,
			AuthenticationMethod method,
			string pageName = "FormLogin")
		{
			return new AuthenticationAuditContext
			{
				App = app ?? string.Empty,
				Username = username ?? string.Empty,
				IdUsers = idUsers,
				IdEmployees = idEmployees,
				IpAddress = NetworkHelper.LocalIPAddress(),
				Browser = SharedUtils.GetBrowserInfo(),
				Device = SharedUtils.GetDeviceInfo(),
				PageName = pageName,
				Method = method
			};
		}

		public static AuthenticationAuditContext CreateWebContext(
			string app,
			string username,
			Guid idUsers,
			Guid idEmployees,
			AuthenticationMethod method,
			string ipAddress,
			string browser,
			string pageName,
			string device = "")
		{
			// The browser is normalized once, so the stored Browser and the device inference below
			// both see the same string.
			var normalizedBrowser = HttpAuditContextHelper.NormalizeUserAgent(browser);

			// Device falls back to inference from the normalized user agent only when the caller
			// passes null, empty or whitespace.
			return new AuthenticationAuditContext
			{
				App = app ?? string.Empty,
				Username = username ?? string.Empty,
				IdUsers = idUsers,
				IdEmployees = idEmployees,
				IpAddress = ipAddress ?? string.Empty,
				Browser = normalizedBrowser,
				Device = string.IsNullOrWhiteSpace(device)
					? HttpAuditContextHelper.InferDeviceFromUserAgent(normalizedBrowser)
					: device,
				PageName = pageName ?? string.Empty,
				Method = method
			};
		}

		public static AuthenticationAuditContext CreateWebContextFromClient(
			string app,
			string username,
			Guid idUsers,
			Guid idEmployees,
			AuthenticationMethod method,
			string pageName,
			ClientAuditContext clientContext)
		{
			// Without a client context, IP and browser become empty, and the device is then
			// inferred from an empty user agent.
			if (clientContext == null)
			{
				return CreateWebContext(
					app,
					username,
					idUsers,
					idEmployees,
					method,
					string.Empty,
					string.Empty,
					pageName,
					string.Empty);
			}

			return CreateWebContext(
				app,
				username,
				idUsers,
				idEmployees,
				method,
				clientContext.IpAddress,
				clientContext.Browser,
				pageName,
				clientContext.Device);
		}

		private static void Write(
			ILogicContext logic,
			AuthenticationAuditContext context,
			string action,
			string operationResult)
		{
			// A null logic, a null CrudService or a null context drops the event without logging
			// anything.
			if (logic?.CrudService == null || context == null)
				return;

			// Events for the user equal to AppIdentifiers.idUsersLP are never written.
			if (ShouldSkipAuthenticationAudit(context))
				return;

			try
			{
				var auditLog = BuildAuditLog(context, action, operationResult);
				logic.CrudService.Add(auditLog);
			}
			catch (Exception ex)
			{
				// Build or save failures end here, so the login or logout flow continues.
				AppLog.Log.Error($"AuthenticationAuditService.Write failed for action {action}", ex);
			}
		}

		private static bool ShouldSkipAuthenticationAudit(AuthenticationAuditContext context)
		{
			return context.IdUsers == AppIdentifiers.idUsersLP;
		}

		internal static AuditLogDto BuildAuditLog(
			AuthenticationAuditContext context,
			string action,
			string operationResult)
		{
			// An empty employee id is replaced by AppIdentifiers.idEmployee so the row always
			// carries an employee.
			var employeeId = context.IdEmployees;
			if (employeeId == Guid.Empty)
				employeeId = AppIdentifiers.idEmployee;

			var userId = context.IdUsers;
			if (userId == Guid.Empty)
				userId = Guid.Empty;

			// Serialized into NewValues with Newtonsoft defaults. A blank FailureReason becomes
			// null, so the JSON holds "failureReason":null. The method is stored as the enum
			// member name.
			var newValuesPayload = new
			{
				username = context.Username ?? string.Empty,
				method = context.Method.ToString(),
				failureReason = string.IsNullOrWhiteSpace(context.FailureReason) ? null : context.FailureReason
			};

			// Each call makes a fresh Id, and ActionDate uses local machine time, not UTC.
			return new AuditLogDto
			{
				Id = Guid.NewGuid(),
				IdEmployees = employeeId,
				App = context.App ?? string.Empty,
				IpAddress = context.IpAddress ?? string.Empty,
				TableName = TableName,
				RecordId = userId,
				Action = action,
				ActionDate = DateTime.Now,
				NewValues = JsonConvert.SerializeObject(newValuesPayload),
				OperationType = OperationTypeAuthentication,
				OperationResult = operationResult,
				PageName = context.PageName ?? string.Empty,
				Browser = context.Browser ?? string.Empty,
				Device = context.Device ?? string.Empty
			};
		}
	}
}
