/*
 * Report designer form built on the DevExpress designer base whose layout save and restore
 * overrides are empty, so designer layout is neither stored nor reloaded.
 */
using System.Runtime.CompilerServices;
using DevExpress.XtraReports.UserDesigner;

namespace time.track;

public class CustomDesignForm : XRDesignFormExBase
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public CustomDesignForm()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
	}

	/// <summary>
	/// Empty override replaces the base save step, so no layout is written.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void SaveLayout()
	{
	}

	/// <summary>
	/// Empty override, so no stored layout is applied.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void RestoreLayout()
	{
	}
}
