/*
 * Creates typed SqlParameter objects for the camera columns of a SQL Server store and groups them
 * into arrays for a whole camera record. Each column has a pair of factories: the parameterless
 * one passes its default "@Name" text to the overload that takes a name, and that overload builds
 * a new SqlParameter with the column's SqlDbType and, for VarChar columns, a maximum length.
 * GetAll uses two flags to pick one of three fixed lists. It calls only the parameterless
 * factories, so every array it returns holds new parameters whose values are not yet set.
 * DefaultName holds the same default names as constants, but the factories spell their defaults as
 * literals, so renaming a parameter means changing it in both places.
 */
using System.Data.SqlClient;
using System.Data;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// The class is static and keeps no state. Every call allocates new SqlParameter objects, and
    /// this matters because a SqlParameter that already belongs to one command's Parameters
    /// collection cannot be added to another.
    /// </summary>
    internal static class CameraParameter
    {
        /// <summary>
        /// Returns 43 parameters when both flags are true, and 42 (all but RotateType) when only
        /// bIsCameraNumber is true. It returns 30 when bIsCameraNumber is false, and bIsRotateType
        /// is ignored in that case. PresetID and PresetName appear in none of the three lists.
        /// </summary>
        public static SqlParameter[] GetAll(bool bIsCameraNumber, bool bIsRotateType)
        {
            // The rotate check is nested under the camera-number check, so RotateType is added
            // only when the camera-number columns are also present. When bIsRotateType is true but
            // bIsCameraNumber is false, control falls through to the last list.
            if (bIsCameraNumber)
            {
                if (bIsRotateType)
                {
                    // The first 28 entries appear in the same order in all three lists. This list
                    // then adds CameraNumber, Audio, Analytics, RotateType, the second-stream
                    // fields and the device identity fields.
                    return new SqlParameter[] 
                    {
                        CameraID(), CameraName(), IPAddress(), Port(), CameraType(), UserName(), Password(), Sequence(), Brightness(), Contrast(), Saturation(), Hue(), Sharpness(), Ptz(), PtzID(), Enabled(), PreAlarm(), PostAlarm(), PreMotion(), PostMotion(), FrameRate(), Quality(), FrameSize(), BoardID(), ChannelID(), KeyFrameFrequency(), ModelID(), StreamType(),
                        CameraNumber(), Audio(), Analytics(), RotateType(), Enabled2ndStream(), FrameRate2(), GOV2(), Quality2(), StreamType2(), FrameSize2(), CameraID2(), CameraModel(), Firmware(), MACAddress(), SerialNumber()
                    };
                }
            }
               
            // Reached only when bIsCameraNumber is true and bIsRotateType is false, because the
            // branch above has already returned when both are true.
            if (bIsCameraNumber)
            {
                // This is the same as the list above without RotateType, so Enabled2ndStream comes
                // directly after Analytics here.
                return new SqlParameter[] 
                {
                    CameraID(), CameraName(), IPAddress(), Port(), CameraType(), UserName(), Password(), Sequence(), Brightness(), Contrast(), Saturation(), Hue(), Sharpness(), Ptz(), PtzID(), Enabled(), PreAlarm(), PostAlarm(), PreMotion(), PostMotion(), FrameRate(), Quality(), FrameSize(), BoardID(), ChannelID(), KeyFrameFrequency(), ModelID(), StreamType(),
                    CameraNumber(), Audio(), Analytics(), Enabled2ndStream(), FrameRate2(), GOV2(), Quality2(), StreamType2(), FrameSize2(), CameraID2(), CameraModel(), Firmware(), MACAddress(), SerialNumber()
                };
            }

            // Base list of the 28 shared columns plus Audio and Analytics. It has no camera
            // number, second-stream, rotation or device identity parameters.
            return new SqlParameter[] 
            {
                CameraID(), CameraName(), IPAddress(), Port(), CameraType(), UserName(), Password(), Sequence(), Brightness(), Contrast(), Saturation(), Hue(), Sharpness(), Ptz(), PtzID(), Enabled(), PreAlarm(), PostAlarm(), PreMotion(), PostMotion(), FrameRate(), Quality(), FrameSize(), BoardID(), ChannelID(), KeyFrameFrequency(), ModelID(), StreamType(), Audio(), Analytics()
            };
        }

        /// <summary>
        /// Each constant matches the literal used by the parameterless factory of the same name
        /// below. This includes PresetID and PresetName, which GetAll never uses.
        /// </summary>
        internal static class DefaultName
        {
            /// <summary>
            /// The leading @ is part of each name, so these strings can be compared directly with
            /// SqlParameter.ParameterName on the objects the factories build.
            /// </summary>
            public const string CameraID = "@CameraID";
            public const string CameraName = "@CameraName";
            public const string IPAddress = "@IPAddress";
            public const string Port = "@Port";
            public const string CameraType = "@CameraType";
            public const string UserName = "@UserName";
            public const string Password = "@Password";
            public const string Sequence = "@Sequence";
            public const string Brightness = "@Brightness";
            public const string Contrast = "@Contrast";
            public const string Saturation = "@Saturation";
            public const string Hue = "@Hue";
            public const string Sharpness = "@Sharpness";
            public const string Ptz = "@Ptz";
            public const string PtzID = "@PtzID";
            public const string Enabled = "@Enabled";
            public const string PreAlarm = "@PreAlarm";
            public const string PostAlarm = "@PostAlarm";
            public const string PreMotion = "@PreMotion";
            public const string PostMotion = "@PostMotion";
            public const string FrameRate = "@FrameRate";
            public const string Quality = "@Quality";
            public const string FrameSize = "@FrameSize";
            public const string BoardID = "@BoardID";
            public const string ChannelID = "@ChannelID";
            public const string KeyFrameFrequency = "@KeyFrameFrequency";
            public const string PresetID = "@PresetID";
            public const string PresetName = "@PresetName";
            public const string ModelID = "@ModelID";
            public const string StreamType = "@StreamType";
            public const string Enabled2ndStream = "@Enabled2ndStream";
            public const string FrameRate2 = "@FrameRate2";
            public const string Quality2 = "@Quality2";
            public const string FrameSize2 = "@FrameSize2";
            public const string GOV2 = "@GOV2";
            public const string StreamType2 = "@StreamType2";
            public const string CameraID2 = "@CameraID2";
            public const string CameraNumber = "@CameraNumber";
            public const string Audio = "@Audio";
            public const string Analytics = "@Analytics";
            public const string RotateType = "@RotateType";
            public const string CameraModel = "@CameraModel";
            public const string Firmware = "@Firmware";
            public const string MACAddress = "@MACAddress";
            public const string SerialNumber = "@SerialNumber";
        }


        /// <summary>
        /// Each parameterless factory only forwards its default name, so the type and size of a
        /// column are defined once, in the overload that takes a name.
        /// </summary>
        public static SqlParameter CameraID()
        {
            return CameraID("@CameraID");
        }

        /// <summary>
        /// The given name is passed to SqlParameter unchanged, so the caller can use this overload
        /// to pick a name other than the default while keeping the column's type.
        /// </summary>
        public static SqlParameter CameraID(string parameterName)
        {
            // Int parameters carry no size; their range is that of a 32-bit integer.
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter CameraName()
        {
            return CameraName("@CameraName");
        }

        public static SqlParameter CameraName(string parameterName)
        {
            // For VarChar, the third argument is the SqlParameter Size, the largest number of
            // characters sent for the value; here it is 50.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 50);
        }

        public static SqlParameter IPAddress()
        {
            return IPAddress("@IPAddress");
        }

        public static SqlParameter IPAddress(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar, 15);
        }

        public static SqlParameter Port()
        {
            return Port("@Port");
        }

        public static SqlParameter Port(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter CameraType()
        {
            return CameraType("@CameraType");
        }

        public static SqlParameter CameraType(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter UserName()
        {
            return UserName("@UserName");
        }

        public static SqlParameter UserName(string parameterName)
        {
            // The user name and the password use the same VarChar size of 32.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 32);
        }

        public static SqlParameter Password()
        {
            return Password("@Password");
        }

        public static SqlParameter Password(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar, 32);
        }

        public static SqlParameter Sequence()
        {
            return Sequence("@Sequence");
        }

        public static SqlParameter Sequence(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter Brightness()
        {
            return Brightness("@Brightness");
        }

        public static SqlParameter Brightness(string parameterName)
        {
            // The picture settings, from Brightness through Sharpness, are all SmallInt, a 16-bit
            // range from -32768 to 32767.
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter Contrast()
        {
            return Contrast("@Contrast");
        }

        public static SqlParameter Contrast(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter Saturation()
        {
            return Saturation("@Saturation");
        }

        public static SqlParameter Saturation(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter Hue()
        {
            return Hue("@Hue");
        }

        public static SqlParameter Hue(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter Sharpness()
        {
            return Sharpness("@Sharpness");
        }

        public static SqlParameter Sharpness(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter Ptz()
        {
            return Ptz("@Ptz");
        }

        public static SqlParameter Ptz(string parameterName)
        {
            // Ptz is typed SmallInt, not Bit, so it holds a small integer rather than only true or
            // false.
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter PtzID()
        {
            return PtzID("@PtzID");
        }

        public static SqlParameter PtzID(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter Enabled()
        {
            return Enabled("@Enabled");
        }

        public static SqlParameter Enabled(string parameterName)
        {
            // Bit maps to a .NET bool. Enabled, Enabled2ndStream and Analytics are the only Bit
            // parameters in this class.
            return new SqlParameter(parameterName, SqlDbType.Bit);
        }

        public static SqlParameter PreAlarm()
        {
            return PreAlarm("@PreAlarm");
        }

        public static SqlParameter PreAlarm(string parameterName)
        {
            // The pre-alarm, post-alarm, pre-motion and post-motion values all share the SmallInt
            // type.
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter PostAlarm()
        {
            return PostAlarm("@PostAlarm");
        }

        public static SqlParameter PostAlarm(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter PreMotion()
        {
            return PreMotion("@PreMotion");
        }

        public static SqlParameter PreMotion(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter PostMotion()
        {
            return PostMotion("@PostMotion");
        }

        public static SqlParameter PostMotion(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter FrameRate()
        {
            return FrameRate("@FrameRate");
        }

        public static SqlParameter FrameRate(string parameterName)
        {
            // Frame rate is typed as VarChar text of up to 20 characters, not as a numeric type;
            // FrameRate2 below is typed the same way.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 20);
        }

        public static SqlParameter Quality()
        {
            return Quality("@Quality");
        }

        public static SqlParameter Quality(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter FrameSize()
        {
            return FrameSize("@FrameSize");
        }

        public static SqlParameter FrameSize(string parameterName)
        {
            // Frame size is VarChar with size 25, and FrameSize2 uses the same type and size.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 25);
        }

        public static SqlParameter BoardID()
        {
            return BoardID("@BoardID");
        }

        public static SqlParameter BoardID(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter ChannelID()
        {
            return ChannelID("@ChannelID");
        }

        public static SqlParameter ChannelID(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter KeyFrameFrequency()
        {
            return KeyFrameFrequency("@KeyFrameFrequency");
        }

        public static SqlParameter KeyFrameFrequency(string parameterName)
        {
            // KeyFrameFrequency is SmallInt, like GOV2, which is added among the second-stream
            // parameters.
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter PresetID()
        {
            return PresetID("@PresetID");
        }

        public static SqlParameter PresetID(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter PresetName()
        {
            return PresetName("@PresetName");
        }

        public static SqlParameter PresetName(string parameterName)
        {
            // PresetName uses SqlDbType.Text with no size. Every other string parameter here is
            // VarChar with a fixed size.
            return new SqlParameter(parameterName, SqlDbType.Text);
        }

        public static SqlParameter ModelID()
        {
            return ModelID("@ModelID");
        }

        public static SqlParameter ModelID(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter StreamType()
        {
            return StreamType("@StreamType");
        }

        public static SqlParameter StreamType(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter Enabled2ndStream()
        {
            return Enabled2ndStream("@Enabled2ndStream");
        }

        public static SqlParameter Enabled2ndStream(string parameterName)
        {
            // Enabled2ndStream is the Bit flag among the second-stream parameters, all of which
            // GetAll adds only when bIsCameraNumber is true.
            return new SqlParameter(parameterName, SqlDbType.Bit);
        }

        public static SqlParameter FrameRate2()
        {
            return FrameRate2("@FrameRate2");
        }

        public static SqlParameter FrameRate2(string parameterName)
        {
            // The second-stream frame rate has the same type as FrameRate: VarChar text of up to
            // 20 characters.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 20);
        }

        public static SqlParameter Quality2()
        {
            return Quality2("@Quality2");
        }

        public static SqlParameter Quality2(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter FrameSize2()
        {
            return FrameSize2("@FrameSize2");
        }

        public static SqlParameter FrameSize2(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar, 25);
        }

        public static SqlParameter GOV2()
        {
            return GOV2("@GOV2");
        }

        public static SqlParameter GOV2(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter StreamType2()
        {
            return StreamType2("@StreamType2");
        }

        public static SqlParameter StreamType2(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter CameraID2()
        {
            return CameraID2("@CameraID2");
        }

        public static SqlParameter CameraID2(string parameterName)
        {
            // CameraID2 is an Int like CameraID and sits with the second-stream fields in the
            // GetAll lists that include the camera number.
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter CameraNumber()
        {
            return CameraNumber("@CameraNumber");
        }

        public static SqlParameter CameraNumber(string parameterName)
        {
            // GetAll includes CameraNumber only when bIsCameraNumber is true, and places it right
            // after the 28 shared entries.
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter Audio()
        {
            return Audio("@Audio");
        }

        public static SqlParameter Audio(string parameterName)
        {
            // Audio is SmallInt while Analytics below is Bit. They are the only two parameters
            // beyond the shared 28 that appear in all three GetAll lists.
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter Analytics()
        {
            return Analytics("@Analytics");
        }

        public static SqlParameter Analytics(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Bit);
        }

        public static SqlParameter RotateType()
        {
            return RotateType("@RotateType");
        }

        public static SqlParameter RotateType(string parameterName)
        {
            // RotateType is the only parameter whose presence in GetAll depends on bIsRotateType.
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter CameraModel()
        {
            return CameraModel("@CameraModel");
        }

        public static SqlParameter CameraModel(string parameterName)
        {
            // The four device identity fields, CameraModel, Firmware, MACAddress and SerialNumber,
            // all use VarChar with size 25.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 25);
        }

        public static SqlParameter Firmware()
        {
            return Firmware("@Firmware");
        }

        public static SqlParameter Firmware(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar, 25);
        }

        public static SqlParameter MACAddress()
        {
            return MACAddress("@MACAddress");
        }

        public static SqlParameter MACAddress(string parameterName)
        {
            // A MAC address in colon form has six 2-digit groups and five separators, 17
            // characters in all, which fits within the 25 allowed.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 25);
        }

        public static SqlParameter SerialNumber()
        {
            return SerialNumber("@SerialNumber");
        }

        public static SqlParameter SerialNumber(string parameterName)
        {
            // SerialNumber is the last entry in both GetAll lists that include the camera number.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 25);
        }
    }
}
