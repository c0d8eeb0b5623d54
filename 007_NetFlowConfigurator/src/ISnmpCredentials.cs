using System;

namespace NetFlowConfigurator
{
    /// <summary>
    /// Credentials entered for one SNMP version. IsValid and ErrorStateChanged let the UI react to
    /// field errors.
    /// </summary>
    public interface ISnmpCredentials
    {
        /// <summary>
        /// Възниква, когато се смени състоянието на грешка на обекта.
        /// </summary>
        event EventHandler ErrorStateChanged;

        /// <summary>
        /// Връща стойност, указваща дали всички полета са валидни към момента.
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Връща версията на протокола.
        /// </summary>
        SNMPVersion Version { get; }
    }
}
