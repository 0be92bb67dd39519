/*
 * Base shape of an event row. It exposes the event moment as EventDateTime, EventDateTimeLocal and
 * EventDateTimeTicks, along with a MinutesToLocal offset, an EventInfoTypeEnum kind, a raw int
 * EventType, the camera IDs and device type involved, and a processed time given both as a
 * DateTime and as a string.
 */
namespace BelriMex.API.Interfaces.BusinessObjects
{
    using System;
    using System.Collections.Generic;

    using BelriMex.API.Interfaces.BusinessObjects.Enums;
    using BelriMex.API.Interfaces.BusinessObjects.HVR_DVR;

    public interface IEventInfoRowBase : IClassXML
    {
        IEnumerable<int> CameraIds { get; }

        DeviceTypeEnum DeviceTypeForEvent { get; }

        DateTime EventDateTime { get; set; }

        DateTime EventDateTimeLocal { get; set; }

        long EventDateTimeTicks { get; set; }

        EventInfoTypeEnum EventInfoType { get; set; }

        int EventType { get; set; }

        ICentralLog[] GetCentralLog();

        int MinutesToLocal { get; set; }

        DateTime ProcessedDateTime { get; set; }

        string ProcessedDateTimeString { get; set; }
    }
}
