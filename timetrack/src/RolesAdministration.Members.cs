namespace time.track
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::track.domain.Entities;

    /// <summary>The members of the roles screen that its other half calls: the role list and the permissions of the role shown.</summary>
    public partial class RolesAdministration
    {
        /// <summary>Reloads the roles from the database into the roles grid.</summary>
        public void refreshRoles()
        {
            this.gridControl1.DataSource = null;
            this.gridControl1.DataSource = this.main.RoleProxy.Get();
            if (this.gridView1.RowCount > 0 && this.gridView1.FocusedRowHandle < 0)
            {
                this.gridView1.FocusedRowHandle = 0;
            }
        }

        /// <summary>Shows the role held in role (its details) and every function with its access flag for that role.</summary>
        private void fillPermissions()
        {
            if (this.role != null)
            {
                this.textEditName.Text = this.role.Name ?? string.Empty;
                this.memoEditDesc.Text = this.role.Description ?? string.Empty;
                this.checkEditTimeRole.Checked = this.role.Manager;
                this.checkEditAccessRole.Checked = this.role.AccessControl;
                this.checkEditOnlyIsData.Checked = this.role.OnlyTimeRoles;
            }
            if (this.functionList == null)
            {
                this.functionList = this.main.RoleProxy.GetFunctions().Select(f => (FunctionDto)new FunctionRow(f)).ToList();
            }
            foreach (FunctionRow function in this.functionList.OfType<FunctionRow>())
            {
                function.Checked = this.role != null && this.role.Functions.TryGetValue(function.Id, out bool access) && access;
            }
            this.gridControl2.DataSource = null;
            this.gridControl2.DataSource = this.functionList;
        }

        /// <summary>A function as a row of the permissions grid: its Checked column is the role's access flag.</summary>
        private class FunctionRow : FunctionDto
        {
            public FunctionRow(FunctionDto function)
            {
                this.IdFunctions = function.IdFunctions;
                this.Name = function.Name;
                this.Description = function.Description ?? function.Name;
            }

            public bool Checked { get; set; }
        }
    }
}
