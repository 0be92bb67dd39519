/*
 * Routing data for a message: source and destination computer, unique names and service numbers,
 * plus the device address and GUID. FromService and ToService are ints, while FromServiceType and
 * ToServiceType are read-only ServicesEnum values. Swap methods exist for the computer fields, the
 * service fields, and both together.
 */
namespace BelriMex.API.Interfaces.BusinessObjects
{
    using BelriMex.API.Interfaces.BusinessObjects.Enums;

    public interface ICICommData : IClassXML
    {
        string DeviceAddress { get; set; }

        string DeviceGUID { get; set; }

        bool DeviceGUIDOK { get; }

        string FromComputer { get; set; }

        string FromComputerUniqueName { get; set; }

        int FromService { get; set; }

        ServicesEnum FromServiceType { get; }

        DeviceTypeEnum PackageDeviceType { get; }

        void SwapToFromComputer();

        void SwapToFromComputerAndServices();

        void SwapToFromServices();

        string ToComputer { get; set; }

        string ToComputerUniqueName { get; set; }

        int ToService { get; set; }

        ServicesEnum ToServiceType { get; }
    }
}
