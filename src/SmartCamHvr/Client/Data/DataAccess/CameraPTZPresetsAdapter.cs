/*
 * Declares a PTZ-preset read contract with one abstract query, whose Create factory returns a new
 * CameraPTZPresetsDataAdapter.
 */
namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    using System.Collections.Generic;
    using BelriMex.SmartCamHvr.Client.Data.SqlServer;

     public abstract class CameraPTZPresetsAdapter : DisposableObject
    {
        protected CameraPTZPresetsAdapter()
        {
        }
 
        public static CameraPTZPresetsAdapter Create()
        {
            return new CameraPTZPresetsDataAdapter();
        }

        public abstract List<CameraPTZPresets> SelectAll(short nCameraID);

    }
}
