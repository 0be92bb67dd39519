/*
 * Keeps a named, ordered group of cameras, each held as a CameraInGroup entry at a numbered
 * position, and turns the group into delimited text. Every AddCamera overload first removes any
 * entry with the same camera ID and any entry at the same position, so IDs and positions stay
 * unique within the group. The overloads that take a Camera pass its ID on and ignore null. The
 * group's preset flag is copied onto each entry whenever PTZPresetsWillBeSaved is read or written.
 * CameraListPTZPresetString reads those per-entry copies rather than the group's flag.
 */
using System;
using System.Collections.Generic;

namespace BelriMex.SmartCamHvr.Client.Data
{
    /// <summary>
    /// Summary description for CameraGroup.
    /// </summary>
    /// 
    [Serializable()]
    public class CameraGroup
    {
        #region

        #region-- Camera Groups logic

        /// <summary>
        /// Trimmed on set, so a null value throws. The field starts as an empty string, so the
        /// getter returns non-null even before any set.
        /// </summary>
        public string CameraGroupName
        {
            get { return _groupName; }
            set { _groupName = value.Trim(); }
        }

        public int CameraGroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        public int OrderOfCameraGroup
        {
            get { return _orderOfGroup; }
            set { _orderOfGroup = value; }
        }

        /// <summary>
        /// Reading or writing this copies the group's flag onto every camera now in the group. A
        /// camera added after the last access keeps its own flag until the property is used again.
        /// </summary>
        public bool PTZPresetsWillBeSaved
        {
            get { SetPTZPresetsSaved(); return _ptzPresetsSupportsInClient; }
            set { _ptzPresetsSupportsInClient = value; SetPTZPresetsSaved(); }
        }

        public int CameraLayoutID
        {
            get { return _cameraLayoutID; }
            set { _cameraLayoutID = value; }
        }

        public void AddCamera(int CameraID, int Position)
        {
            // Removing by ID and then by position means that adding a camera again moves it.
            // Example: with camera 5 at position 1 and camera 7 at position 2, AddCamera(5, 2)
            // drops both entries and leaves only camera 5 at position 2.
            RemoveCamera(CameraID);
            RemoveCameraAtPosition(Position);
            _camerasInGroup.Add(new CameraInGroup(CameraID, Position));
        }

        public void AddCamera(int CameraID, int Position, int PTZPresetNumber)
        {
            RemoveCamera(CameraID);
            RemoveCameraAtPosition(Position);
            _camerasInGroup.Add(new CameraInGroup(CameraID, Position, PTZPresetNumber));
        }

        public void AddCamera(int CameraID, int Position, int X, int Y, int Z)
        {
            RemoveCamera(CameraID);
            RemoveCameraAtPosition(Position);
            _camerasInGroup.Add(new CameraInGroup(CameraID, Position, X, Y, Z));
        }

        /// <summary>
        /// A null camera is ignored and the group is left unchanged; otherwise the camera's ID is
        /// used with the same replacement rule.
        /// </summary>
        public void AddCamera(Camera cam, int Position)
        {
            if (cam != null)
            {
                AddCamera(cam.ID, Position);
            }
        }

        public void AddCamera(Camera cam, int Position, int PTZPresetNumber)
        {
            if (cam != null)
            {
                AddCamera(cam.ID, Position, PTZPresetNumber);
            }
        }


        public void AddCamera(Camera cam, int Position, int X, int Y, int Z)
        {
            if (cam != null)
            {
                AddCamera(cam.ID, Position, X, Y, Z);
            }
        }


        public void RemoveCamera(int CameraID)
        {
            // Only the first entry with this ID is removed. AddCamera keeps IDs unique, so there
            // is at most one unless the list from CamerasInGroup was changed directly.
            CameraInGroup Cam = CameraInGroupByID(CameraID);
            if (Cam != null)
            {
                _camerasInGroup.Remove(Cam);
            }
        }


        public void RemoveCamera(Camera cam)
        {
            if (cam != null)
            {
                RemoveCamera(cam.ID);
            }
        }

        public void RemoveAllCameras()
        {
            // Replaces the list rather than clearing it, so a list obtained earlier from
            // CamerasInGroup keeps its old entries.
            _camerasInGroup = new List<CameraInGroup>();
        }

        public void RemoveCameraAtPosition(int Position)
        {
            CameraInGroup Cam = CameraAtPosition(Position);
            if (Cam != null)
            {
                _camerasInGroup.Remove(Cam);
            }
        }


        public bool CameraExistsInGroup(int CameraID)
        {
            foreach (CameraInGroup Cam in _camerasInGroup)
            {
                if (Cam.CameraID == CameraID)
                {
                    return true;
                }
            }
            return false;
        }

        public int MinPosition
        {
            get
            {
                // Returns -1 for an empty group; the first camera seen sets the starting minimum.
                // Example: positions 4, 2 and 7 give 2.
                int minPosition = -1;
                foreach (CameraInGroup Cam in _camerasInGroup)
                {
                    if (minPosition == -1)
                    {
                        minPosition = Cam.PositionInGroup;
                    }
                    else if (Cam.PositionInGroup < minPosition)
                    {
                        minPosition = Cam.PositionInGroup;
                    }
                }
                return minPosition;
            }
        }

        public int MaxPosition
        {
            get
            {
                // Starts at -1, so an empty group gives -1. Example: positions 4, 2 and 7 give 7.
                int maxPosition = -1;
                foreach (CameraInGroup Cam in _camerasInGroup)
                {
                    if (Cam.PositionInGroup > maxPosition)
                    {
                        maxPosition = Cam.PositionInGroup;
                    }
                }
                return maxPosition;
            }
        }




        public string CameraListString
        {
            get
            {
                // Entries follow list order and are joined by '|', with ID and position separated
                // by '^'. Example: camera 5 at position 1 and camera 7 at position 2 give
                // "5^1|7^2". An empty group gives an empty string.
                string result = "";
                foreach (CameraInGroup Camera in _camerasInGroup)
                {
                    if (result != "")
                    {
                        result = result + "|";
                    }
                    result = result + Camera.CameraID.ToString() + "^" +
                        Camera.PositionInGroup.ToString();
                }
                return result;
            }
        }

        public string CameraListPTZPresetString()
        {
            // Each camera yields six '^'-separated fields: ID, position, preset number, X, Y and
            // Z. Unused fields are '-', and cameras are joined by '|'.
            string result = "";
            foreach (CameraInGroup Camera in _camerasInGroup)
            {
                if (result != "")
                {
                    result = result + "|";
                }
                // The per-camera flag is only as current as the last access to
                // PTZPresetsWillBeSaved. If the flag is off or no preset is defined, all four
                // preset fields are '-'.
                if (Camera.PTZPresetsWillBeSaved && Camera.PTZPresetDefined())
                {
                    // Fisheye presets carry coordinates and leave the number blank, as in
                    // "5^1^-^10^20^30". Other presets give the number only, as in "5^1^3^-^-^-".
                    if (Camera.PTZPresetFishEye())
                    {
                        result = result + Camera.CameraID.ToString() + "^" +
                            Camera.PositionInGroup.ToString() + "^" +
                            "-" + "^" +
                            Camera.PTZPresetX.ToString() + "^" +
                            Camera.PTZPresetY.ToString() + "^" +
                            Camera.PTZPresetZ.ToString();
                    }
                    else
                    {
                        result = result + Camera.CameraID.ToString() + "^" +
                            Camera.PositionInGroup.ToString() + "^" +
                            Camera.PTZPresetNumber.ToString() + "^" +
                            "-" + "^" +
                            "-" + "^" +
                            "-";
                    }
                }
                else
                {
                    result = result + Camera.CameraID.ToString() + "^" +
                        Camera.PositionInGroup.ToString() + "^" +
                        "-" + "^" +
                        "-" + "^" +
                        "-" + "^" +
                        "-";
                }
            }
            return result;
        }


        public List<CameraInGroup> CamerasInGroup
        {
            get
            {
                // Returns the live list, so changes made through it skip the uniqueness rules that
                // AddCamera keeps.
                return _camerasInGroup;
            }
        }

        public CameraInGroup NextCameraAfterPosition(int Position)
        {
            // Picks the smallest position strictly greater than the argument. Example: with
            // positions 1, 4 and 2, asking after 1 gives the camera at 2, and asking after 4 gives
            // null.
            CameraInGroup Result = null;
            foreach (CameraInGroup Cam in _camerasInGroup)
            {
                if (Cam.PositionInGroup > Position)
                {
                    if (Result == null)
                    {
                        Result = Cam;
                    }
                    else if (Cam.PositionInGroup < Result.PositionInGroup)
                    {
                        Result = Cam;
                    }
                }
            }
            return Result;
        }

        public CameraInGroup CameraAtPosition(int Position)
        {
            // Returns the first entry at that position, or null if there is none.
            foreach (CameraInGroup Cam in _camerasInGroup)
            {
                if (Cam.PositionInGroup == Position)
                {
                    return Cam;
                }
            }
            return null;
        }

        public CameraInGroup CameraInGroupByID(int CameraID)
        {
            foreach (CameraInGroup Cam in _camerasInGroup)
            {
                if (Cam.CameraID == CameraID)
                {
                    return Cam;
                }
            }
            return null;
        }

        private void SetPTZPresetsSaved()
        {
            foreach (CameraInGroup Cam in _camerasInGroup)
            {
                Cam.PTZPresetsWillBeSaved = _ptzPresetsSupportsInClient;
            } 
        }

        #endregion


        /// <summary>
        /// Default
        /// </summary>
        public CameraGroup()
        {
            // Both constructors create the list, so the other members can loop over it without a
            // null check.
            _camerasInGroup = new List<CameraInGroup>();
        }


        /// <summary>
        /// The copy gets a new list of new CameraInGroup objects built from the source entries.
        /// Adding or removing cameras in one group therefore leaves the other group unchanged.
        /// </summary>
        public CameraGroup(CameraGroup CopyMe)
        {
            CameraGroupID = CopyMe.CameraGroupID;
            CameraGroupName = CopyMe.CameraGroupName;
            OrderOfCameraGroup = CopyMe.OrderOfCameraGroup;
            _camerasInGroup = new List<CameraInGroup>();
            foreach (CameraInGroup Cam in CopyMe.CamerasInGroup)
            {
                _camerasInGroup.Add(new CameraInGroup(Cam));
            }
        }

        #endregion
        #region -> private data <-

        private string _groupName = "";

        private List<CameraInGroup> _camerasInGroup;

        private bool _ptzPresetsSupportsInClient;
        #endregion
        #region -> GETTER and SETTER <-
        private int _groupID;

        private int _orderOfGroup;

       
        private int _cameraLayoutID;
        #endregion
    }
}
