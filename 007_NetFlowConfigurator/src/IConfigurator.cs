using System;
using System.Collections.Generic;
using NetFlowConfigurator.Data;

namespace NetFlowConfigurator
{
    /// <summary>
    /// Operations the wizard needs from a device, whatever its SNMP version.
    /// </summary>
    public interface IConfigurator
    {
        /// <summary>
        /// Възниква, когато трябва да се покаже съобщение.
        /// </summary>
        event EventHandler<MessageHandlerEventArgs> HandleMessage;

        /// <summary>
        /// Връща детайлите за текущото устройство.
        /// </summary>
        NetworkDevice Device { get; set; }

        /// <summary>
        /// Инициализира и връща текущото устройство.
        /// </summary>
        NetworkDevice Initialize();

        /// <summary>
        /// Връща активните NetFlow колектори.
        /// </summary>
        IList<NetworkCollector> ReadCollectors();

        /// <summary>
        /// Връща интерфейсите на мрежовото устройство.
        /// </summary>
        NetworkInterfaceCollection ReadInterfaces();

        /// <summary>
        /// Записва промените по конфигурацията.
        /// </summary>
        void ApplyChanges();
    }
}
