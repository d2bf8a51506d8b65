/*
 * Stands in for ILogicContext through a DispatchProxy. Each property set on it is kept in a
 * dictionary under its name and returned by later gets. Any other call returns the default of its
 * return type. Create builds the proxy, builds Parameters over that same proxy, lets the caller
 * change the settings, and then sets empty auxiliary tables.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.application.Logic;

namespace Application.Tests
{
    /// <summary>
    /// An ILogicContext holding only what a test sets (Parameters and AuxiliarTables); any other
    /// member answers its type's default.
    /// </summary>
    public class FakeLogicContext : DispatchProxy
    {
        /// <summary>
        /// Keyed by the property name without its get_ or set_ prefix, so a setter and its getter
        /// meet on the same entry.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static ILogicContext Create(Action<ParameterSettings> configure = null)
        {
            var logic = Create<ILogicContext, FakeLogicContext>();
            // Parameters is built over the proxy before it is assigned, so configure edits the
            // ParametersDto that Parameters will expose.
            var parameters = new Parameters(logic);
            configure?.Invoke(parameters.ParametersDto);
            logic.Parameters = parameters;
            logic.AuxiliarTables = new AuxiliarTablesDto();
            return logic;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            var name = targetMethod.Name;
            if (name.StartsWith("set_", StringComparison.Ordinal))
            {
                // A property setter has one argument, the new value, which replaces any earlier
                // value under the same name.
                _values[name.Substring(4)] = args[0];
                return null;
            }

            if (name.StartsWith("get_", StringComparison.Ordinal) && _values.TryGetValue(name.Substring(4), out var value))
                return value;

            var type = targetMethod.ReturnType;
            // A value type returns its zero value, such as false or TimeSpan.Zero; reference types
            // and void return null.
            return type != typeof(void) && type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
