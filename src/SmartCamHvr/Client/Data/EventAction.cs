/*
 * Defines serializable client-side data objects for event actions and their schedules, camera
 * groups, configuration entries, users and recording schedules. HasEventActionSchedule keeps a
 * list of EventActionSchedule entries. It upserts entries by schedule type, or by type and date
 * for special dates, and answers whether a moment is on, with matching special-date entries taking
 * precedence over the regular ones. EventAction inherits this and adds lists of event triggers and
 * action sequences. Lists passed to setters and copy constructors are refilled with new instances
 * built by each element's copy constructor. IDs are stored trimmed and upper-cased, and objects
 * with a valid GUID are matched by ID while others are compared field by field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace BelriMex.SmartCamHvr.Client.Data
{
    /// <summary>
    /// Holds an owner's schedule entries and decides whether the owner is active at a given moment;
    /// EventAction derives from it, and its schedule overrides simply defer here.
    /// </summary>
    [Serializable]
    public class HasEventActionSchedule
    {
        /// <summary>
        /// Starts as an empty list so ScheduleIsOn can read Count on a new instance;
        /// CreateDefaultSchedule later swaps in a new list.
        /// </summary>
        private List<EventActionSchedule> _mySchedules = new List<EventActionSchedule>();

        /// <summary>
        /// The getter hands out the live list, so entries added through it bypass the matching
        /// rules of ScheduleSave.
        /// </summary>
        public List<EventActionSchedule> Schedules
        {
            get { return _mySchedules; }
            // Assigning replaces the contents with copies made by the EventActionSchedule copy
            // constructor, so later changes to the caller's entries do not reach this object. The
            // value is enumerated, so it must not be null.
            set
            {
                if (_mySchedules == null)
                {
                    _mySchedules = new List<EventActionSchedule>();
                }
                // Clearing keeps the same list instance, so a reference obtained earlier from the
                // getter sees the new entries.
                _mySchedules.Clear();
                foreach (EventActionSchedule eas in value)
                {
                    _mySchedules.Add(new EventActionSchedule(eas));
                }
            }
        }

        /// <summary>
        /// Inserts or updates a schedule entry. A SpecialDate entry is matched by type and
        /// SpecialDate; any other type is matched by type alone. Every match has its Schedule
        /// overwritten, and a copy of the argument is added only when nothing matched. Example:
        /// saving a Weekday entry into the default list replaces the Weekday pattern and leaves the
        /// Weekend entry as it was.
        /// </summary>
        public virtual void ScheduleSave(EventActionSchedule ScheduleToSave)
        {
            if (_mySchedules == null)
            {
                _mySchedules = new List<EventActionSchedule>();
            }
            bool isNew = true;
            if (ScheduleToSave.ScheduleType == EventActionScheduleType.SpecialDate)
            {
                foreach (EventActionSchedule eas in _mySchedules)
                {
                    if (eas.ScheduleType == EventActionScheduleType.SpecialDate && eas.SpecialDate == ScheduleToSave.SpecialDate)
                    {
                        // Only the Schedule value is copied into the existing entry; the caller's
                        // object itself is not stored.
                        eas.Schedule = ScheduleToSave.Schedule;
                        isNew = false;
                    }
                }
            }
            else
            {
                foreach (EventActionSchedule eas in _mySchedules)
                {
                    if (eas.ScheduleType == ScheduleToSave.ScheduleType)
                    {
                        eas.Schedule = ScheduleToSave.Schedule;
                        isNew = false;
                    }
                }
            }
            // A copy is stored rather than the argument, so the caller can keep changing its own
            // object without affecting the list.
            if (isNew)
            {
                _mySchedules.Add(new EventActionSchedule(ScheduleToSave));
            }
        }

        /// <summary>
        /// Removes an entry found with the same matching rule as ScheduleSave: by type and date for
        /// SpecialDate, by type alone otherwise. The argument's Schedule value plays no part in the
        /// match, and the list is left unchanged when nothing matches.
        /// </summary>
        public virtual void ScheduleRemove(EventActionSchedule ScheduleToRemove)
        {
            if (_mySchedules != null)
            {
                EventActionSchedule foundSched = null;
                if (ScheduleToRemove.ScheduleType == EventActionScheduleType.SpecialDate)
                {
                    foreach (EventActionSchedule eas in _mySchedules)
                    {
                        if (eas.ScheduleType == EventActionScheduleType.SpecialDate && eas.SpecialDate == ScheduleToRemove.SpecialDate)
                        {
                            foundSched = eas;
                            // Only the first match is removed; a later entry with the same date
                            // would stay in the list.
                            break;
                        }
                    }
                }
                else
                {
                    foreach (EventActionSchedule eas in _mySchedules)
                    {
                        if (eas.ScheduleType == ScheduleToRemove.ScheduleType)
                        {
                            foundSched = eas;
                            break;
                        }
                    }
                }
                if (foundSched != null)
                {
                    _mySchedules.Remove(foundSched);
                }
            }
        }

        /// <summary>
        /// Answers whether the schedule is on at checkDate. Entries whose SpecialDateMatch accepts
        /// the date take precedence: if any exist, the result is true only when one of them reports
        /// CheckDateIsOn, and the regular entries are not consulted. Otherwise each non-SpecialDate
        /// entry is tried, and the first that is on gives true. Example: a matching special-date
        /// entry that is off at checkDate gives false even when the Weekday entry would be on.
        /// </summary>
        public virtual bool ScheduleIsOn(DateTime checkDate)
        {
            if (_mySchedules.Count > 0)
            {
                // FindAll returns an empty list rather than null when nothing matches, so the
                // Count test is what decides the branch.
                List<EventActionSchedule> specialSchedules = _mySchedules.FindAll(es => es.SpecialDateMatch(checkDate));
                if (specialSchedules != null && specialSchedules.Count > 0)
                {
                    // With several matching special entries, any one being on is enough; the
                    // single-entry branch below gives the same answer for one entry.
                    if (specialSchedules.Count > 1)
                    {
                        EventActionSchedule foundSchedule = specialSchedules.Find(es => es.CheckDateIsOn(checkDate));
                        if (foundSchedule == null)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return specialSchedules[0].CheckDateIsOn(checkDate);
                    }
                }
                else
                {
                    // Fallback to the regular entries; SpecialDate entries are skipped because
                    // they only apply through SpecialDateMatch above.
                    foreach (EventActionSchedule eas in _mySchedules)
                    {
                        if (eas.ScheduleType == EventActionScheduleType.SpecialDate)
                        {
                            continue;
                        }
                        if (eas.CheckDateIsOn(checkDate))
                        {
                            return true;
                        }
                    }//foreach (EventActionSchedule eas in _mySchedules)
                }//if (specialSchedules != null)
            }//if (_mySchedules.Count > 0)
            // Reached for an empty list, or when no regular entry is on at checkDate.
            return false;
        }

        /// <summary>
        /// This method sets the schedule collection to a default schedule (all on) for both a weekend schedule and weekday (monday-friday) schedule
        /// </summary>
        public virtual void CreateDefaultSchedule()
        {
            // A new list is created, so existing entries are discarded, and callers still holding
            // the old list no longer affect this object.
            _mySchedules = new List<EventActionSchedule>();
            _mySchedules.Add(DefaultWeekdaySchedule);
            _mySchedules.Add(DefaultWeekendSchedule);
        }

        /// <summary>
        /// Excluded from XML serialization; the default entries are built on demand and are not
        /// stored.
        /// </summary>
        [XmlIgnore]
        public virtual EventActionSchedule DefaultWeekdaySchedule
        {
            get
            {
                // A new instance is returned on every read, so callers can change it without
                // touching a shared default. The pattern is 96 '1' characters.
                return new EventActionSchedule()
                {
                    ScheduleType = EventActionScheduleType.Weekday,
                    Schedule = new string('1', 96)
                };
            }
        }

        /// <summary>
        /// Same as the weekday default but typed Weekend, and also rebuilt on each read.
        /// </summary>
        [XmlIgnore]
        public virtual EventActionSchedule DefaultWeekendSchedule
        {
            get
            {
                return new EventActionSchedule()
                {
                    ScheduleType = EventActionScheduleType.Weekend,
                    Schedule = new string('1', 96)
                };
            }
        }
        public HasEventActionSchedule() { }
        /// <summary>
        /// Copies through the Schedules setter, which stores copies of each entry rather than
        /// sharing the source's objects.
        /// </summary>
        public HasEventActionSchedule(HasEventActionSchedule copyMe)
        {
            this.Schedules = copyMe.Schedules;
        }
    }

    /// <summary>
    /// An event action made of triggers, action sequences and the inherited schedule, identified by
    /// the normalized ID string in EAID.
    /// </summary>
    [Serializable]
    public class EventAction : HasEventActionSchedule
    {
        /// <summary>
        /// Holds the EAID value, which the setter stores trimmed and upper-cased; it starts empty,
        /// and GuidIsOK rejects that.
        /// </summary>
        private string _myGUID = "";
        private bool _isEnabled = true;
        private string _name = "";
        private List<EventTrigger> _eventTriggerList = new List<EventTrigger>();
        private List<ActionSequence> _actionList = new List<ActionSequence>();
        /// <summary>
        /// Zero until a positive value is assigned, because the setter drops zero and negative
        /// values.
        /// </summary>
        private int _eventSequenceTimeout = 0;
        private bool _requiresSameAnaltyicsObject = false;
        /// <summary>
        /// The parameterless constructor fills in the default weekday and weekend schedules; the
        /// bool overload can start with an empty schedule list instead.
        /// </summary>
        public EventAction() : base()
        {
            this.CreateDefaultSchedule();
        }
        public EventAction(bool createDefaultSchedule)
            : base()
        {
            if(createDefaultSchedule)
                this.CreateDefaultSchedule();
        }
        /// <summary>
        /// The copy goes through the property setters, so triggers and action sequences are copied
        /// element by element and the ID and name are normalized again. A copied timeout of zero
        /// leaves the field at its default of zero.
        /// </summary>
        public EventAction(EventAction copyMe)
            : base((HasEventActionSchedule)copyMe)
        {
            this.EAID = copyMe.EAID;
            this.IsEnabled = copyMe.IsEnabled;
            this.EventTriggerList = copyMe.EventTriggerList;
            this.EAName = copyMe.EAName;
            this.ActionSequenceList = copyMe.ActionSequenceList;
            this.RequiresSameAnalyticsObject = copyMe.RequiresSameAnalyticsObject;
            this.EventSequenceTimeout = copyMe.EventSequenceTimeout;
        }
        public string EAID
        {
            get { return _myGUID; }
            // Trimming and upper-casing here lets the ID comparisons ignore case and surrounding
            // spaces; a null value is not accepted because Trim is called on it.
            set { _myGUID = value.Trim().ToUpper(); }
        }
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }
        public List<EventTrigger> EventTriggerList
        {
            // Replaces a null list with an empty one on demand, so callers can always enumerate
            // the result.
            get
            {
                if (_eventTriggerList == null)
                {
                    _eventTriggerList = new List<EventTrigger>();
                }
                return _eventTriggerList;
            }
            // Assigning null yields an empty list; otherwise each trigger is copied, so the new
            // list holds none of the caller's instances.
            set {
                _eventTriggerList = new List<EventTrigger>();
                if (value != null)
                {
                    foreach (EventTrigger et in value)
                    {
                        _eventTriggerList.Add(new EventTrigger(et));
                    }
                }
            }
        }
        public List<ActionSequence> ActionSequenceList
        {
            get
            {
                if (_actionList == null)
                {
                    _actionList = new List<ActionSequence>();
                }
                return _actionList;
            }
            // Works the same way as the trigger setter: null gives an empty list, and otherwise
            // each sequence is copied with its copy constructor.
            set
            {
                _actionList = new List<ActionSequence>();
                if (value != null)
                {
                    foreach (ActionSequence eas in value)
                    {
                        _actionList.Add(new ActionSequence(eas));
                    }
                }
            }
        }
        public int EventSequenceTimeout
        {
            get { return _eventSequenceTimeout; }
            // Non-positive values are ignored rather than stored, so once the timeout is positive
            // it cannot be set back to zero through this property.
            set { if (value > 0) { _eventSequenceTimeout = value; } }
        }

        public bool RequiresSameAnalyticsObject
        {
            get { return _requiresSameAnaltyicsObject; }
            set { _requiresSameAnaltyicsObject = value; }
        }

        public string EAName
        {
            get { return _name; }
            // The name is stored trimmed; null is not accepted.
            set { _name = value.Trim(); }
        }

        /// <summary>
        /// Looks up an action sequence by ID. The argument is trimmed and upper-cased, and ASID
        /// returns its value the same way, so " ab12 " finds a sequence saved as "AB12". Returns
        /// null when none matches.
        /// </summary>
        public ActionSequence GetActionSequence(string asid)
        {
            ActionSequence foundAction = ActionSequenceList.Find(findMe => findMe.ASID == asid.Trim().ToUpper());
            return foundAction;
        }

        /// <summary>
        /// Same lookup for triggers: the argument is trimmed and upper-cased before it is compared
        /// with EventTriggerID. Returns null when none matches.
        /// </summary>
        public EventTrigger GetEventTrigger(string eventTriggerID)
        {
            EventTrigger foundTrigger = EventTriggerList.Find(findMe => findMe.EventTriggerID == eventTriggerID.Trim().ToUpper());
            return foundTrigger;
        }
        /// <summary>
        /// This method adds a new copy of the event into the list
        /// </summary>
        /// <param name="addMe"></param>
        public void EventTriggerAdd(EventTrigger addMe)
        {
            // Uses the field directly and recreates the list if it is null, as the getter does.
            if (_eventTriggerList == null)
            {
                _eventTriggerList = new List<EventTrigger>();
            }
            _eventTriggerList.Add(new EventTrigger(addMe));
        }

        /// <summary>
        /// Removes the first trigger whose EventTriggerID equals the upper-cased argument; nothing
        /// happens if none matches.
        /// </summary>
        public void EventTriggerRemove(string EventTriggerID)
        {
            if (_eventTriggerList == null)
            {
                _eventTriggerList = new List<EventTrigger>();
            }
            EventTrigger foundTrigger = _eventTriggerList.Find(checkMe => checkMe.EventTriggerID == EventTriggerID.ToUpper());
            if (foundTrigger != null)
            {
                _eventTriggerList.Remove(foundTrigger);
            }
        }
        /// <summary>
        /// Triggers with a valid GUID are removed by ID through the string overload; others are
        /// located with IsEqualTo. Only the first match is removed.
        /// </summary>
        public void EventTriggerRemove(EventTrigger removeMe)
        {
            if (removeMe.GuidIsOK())
            {
                this.EventTriggerRemove(removeMe.EventTriggerID);
                return;
            }
            if (_eventTriggerList == null)
            {
                _eventTriggerList = new List<EventTrigger>();
            }
            EventTrigger foundTrigger = _eventTriggerList.Find(checkMe => checkMe.IsEqualTo(removeMe));
            if (foundTrigger != null)
            {
                _eventTriggerList.Remove(foundTrigger);
            }
        }

        /// <summary>
        /// This method adds a new copy of the event into the list
        /// </summary>
        /// <param name="addMe"></param>
        public void ActionSequenceAdd(ActionSequence addMe)
        {
            if (_actionList == null)
            {
                _actionList = new List<ActionSequence>();
            }
            _actionList.Add(new ActionSequence(addMe));
        }

        /// <summary>
        /// Removes the first sequence whose ASID equals the upper-cased argument; nothing happens
        /// when none matches.
        /// </summary>
        public void ActionSequenceRemove(string ASID)
        {
            if (_actionList == null)
            {
                _actionList = new List<ActionSequence>();
            }
            ActionSequence foundSequence = _actionList.Find(checkMe => checkMe.ASID == ASID.ToUpper());
            if (foundSequence != null)
            {
                _actionList.Remove(foundSequence);
            }
        }

        /// <summary>
        /// Sequences with a valid GUID are removed by ASID through the string overload; others are
        /// located with ActionSequence.IsEqualTo. Only the first match is removed.
        /// </summary>
        public void ActionSequenceRemove(ActionSequence removeMe)
        {
            if (removeMe.GuidIsOK())
            {
                this.ActionSequenceRemove(removeMe.ASID);
                return;
            }
            if (_actionList == null)
            {
                _actionList = new List<ActionSequence>();
            }
            ActionSequence foundTrigger = _actionList.Find(checkMe => checkMe.IsEqualTo(removeMe));
            if (foundTrigger != null)
            {
                _actionList.Remove(foundTrigger);
            }
        }
        /// <summary>
        /// Valid only when the ID is non-blank and myUtil.GuidISOK accepts it; the blank check
        /// comes first, so an unset EAID is rejected before that call.
        /// </summary>
        public bool GuidIsOK()
        {
            return (_myGUID.Trim() != "" && myUtil.GuidISOK(_myGUID));
        }

        /// <summary>
        /// Rewrites camera IDs by passing the old-to-new map to every trigger and every action
        /// sequence; each of them applies the map itself.
        /// </summary>
        public void CameraIDSwap(Dictionary<int, int> Old_New_CameraIDs)
        {
            if (_eventTriggerList != null)
            {
                foreach (EventTrigger trig in _eventTriggerList)
                {
                    trig.CameraIDSwap(Old_New_CameraIDs);
                }
            }
            if (_actionList != null)
            {
                foreach (ActionSequence seq in _actionList)
                {
                    seq.CameraIDSwap(Old_New_CameraIDs);
                }
            }
        }

        /// <summary>
        /// Only the action sequences receive the group map here; the triggers are not visited.
        /// </summary>
        public void CameraGroupIDSwap(Dictionary<int, int> Old_New_CameraGroupIDs)
        {
            if (_actionList != null)
            {
                foreach (ActionSequence seq in _actionList)
                {
                    seq.CameraGroupIDSwap(Old_New_CameraGroupIDs);
                }
            }
        }
        /// <summary>
        /// Both overrides defer to the base class unchanged.
        /// </summary>
        public override void ScheduleSave(EventActionSchedule ScheduleToSave)
        {
            base.ScheduleSave(ScheduleToSave);
        }
        public override void ScheduleRemove(EventActionSchedule ScheduleToRemove)
        {
            base.ScheduleRemove(ScheduleToRemove);
        }
    }

    /// <summary>
    /// A POS event type: a numeric ID plus a description that the setter stores trimmed.
    /// </summary>
    [Serializable]
    public class POSEventType
    {
        private int _id = 0;
        private string _desc = "";

        public string EventTypeDescription
        {
            get { return _desc; }
            set { _desc = value.Trim(); }
        }
        public int POSEventTypeID
        {
            get { return _id; }
            set { _id = value; }
        }
        public POSEventType() { }
        public POSEventType(POSEventType copyMe)
        {
            this.POSEventTypeID = copyMe.POSEventTypeID;
            this.EventTypeDescription = copyMe.EventTypeDescription;
        }
    }

    /// <summary>
    /// A configuration entry addressed by ParentKey and SubKey. The string setters ignore null and
    /// trim everything else, so the fields never hold null and IsSystemParameter can call ToLower
    /// without checks.
    /// </summary>
    [Serializable]
    public class ConfigParm
    {
        private string _parentKey = "";
        private string _subKey = "";
        private string _value = "";
        private bool _isVisible = true;

        public string ParentKey
        {
            get { return _parentKey; }
            set { if (value != null) { _parentKey = value.Trim(); } }
        }
        public string SubKey
        {
            get { return _subKey; }
            set { if (value != null) { _subKey = value.Trim(); } }
        }
        public string ValueForParm
        {
            get { return _value; }
            set { if (value != null) { _value = value.Trim(); } }
        }
        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }
        /// <summary>
        /// True only for the database version entry. The keys are compared lower-cased, so
        /// ParentKey "Database" with SubKey "VERSION" qualifies, while "Database" with "Build" does
        /// not.
        /// </summary>
        public bool IsSystemParameter()
        {
            if (_parentKey.ToLower() == "database" && _subKey.ToLower() == "version")
            {
                return true;
            }
            return false;
        }
        public ConfigParm() { }
        public ConfigParm(ConfigParm copyMe)
        {
            this.ParentKey = copyMe.ParentKey;
            this.SubKey = copyMe.SubKey;
            this.ValueForParm = copyMe.ValueForParm;
        }
    }

    /// <summary>
    /// A collection of camera groups with lookups by name, by ID and by order position, plus a
    /// comparison of one group against the stored group of the same name.
    /// </summary>
    [Serializable]
    public class CameraGroups
    {
        private List<CameraGroup> _cameraGroups;
        /// <summary>
        /// Returns the live list, so changes made through it act on this collection.
        /// </summary>
        public List<CameraGroup> CameraGroupList { get { return _cameraGroups; } }

        /// <summary>
        /// Pushes the same PTZPresetsWillBeSaved value to every group in the list.
        /// </summary>
        public void SetPTZPresetWillBeSaved(bool savePTZPresets)
        {
            if (_cameraGroups != null)
            {
                foreach (CameraGroup eachGroup in _cameraGroups)
                {
                    eachGroup.PTZPresetsWillBeSaved = savePTZPresets;
                }
            }
        }

        /// <summary>
        /// Returns the group with the smallest OrderOfCameraGroup strictly greater than Position,
        /// not the group at Position + 1. Example: orders 1, 4 and 7 with Position 2 give the group
        /// with order 4, and Position 7 gives null. When two groups share that order, the one
        /// earlier in the list wins, because only a strictly smaller order replaces the current
        /// pick.
        /// </summary>
        public CameraGroup GetNextGroupAfterPosition(int Position)
        {
            CameraGroup foundGroup = null;  //! this is the key - We don't want the next position - That's different. This allows us to order groups the same across different layouts or at least close enough
            foreach (CameraGroup eachGroup in _cameraGroups)
            {
                if (eachGroup.OrderOfCameraGroup > Position)
                {
                    if (foundGroup == null)
                    {
                        foundGroup = eachGroup;
                    }
                    else
                    {
                        if (eachGroup.OrderOfCameraGroup < foundGroup.OrderOfCameraGroup)
                        {
                            foundGroup = eachGroup;
                        }
                    }
                }//if(eachGroup.OrderOfCameraGroup > Position)
            }//foreach (CameraGroup eachGroup in _cameraGroups)
            return foundGroup;
        }

        /// <summary>
        /// Uses the same trimmed, case-insensitive name match as GetGroupByName.
        /// </summary>
        public bool GroupNameExists(string GroupName)
        {
            CameraGroup findGroup = this.GetGroupByName(GroupName);
            if (findGroup == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// This returns the camera group for the specified name
        /// </summary>
        /// <param name="GroupName"></param>
        /// <returns></returns>
        public CameraGroup GetGroupByName(string GroupName)
        {
            // Both sides are trimmed and lower-cased, so " Lobby " matches "LOBBY"; if names
            // repeat, the first group in list order wins.
            string camGrpName = GroupName.Trim().ToLower();
            foreach (CameraGroup eachGroup in _cameraGroups)
            {
                if (eachGroup.CameraGroupName.Trim().ToLower() == camGrpName)
                {
                    return eachGroup;
                }
            }
            return null;
        }

        /// <summary>
        /// This returns the camera group for the specified group ID
        /// </summary>
        /// <param name="GroupID"></param>
        /// <returns></returns>
        public CameraGroup GetGroupByGroupID(int GroupID)
        {
            // Returns the first group with the given ID, or null when none has it.
            foreach (CameraGroup eachGroup in _cameraGroups)
            {
                if (eachGroup.CameraGroupID == GroupID)
                {
                    return eachGroup;
                }
            }
            return null;
        }

        /// <summary>
        /// True when a group with the same name exists and agrees with GroupToTest in ID, order,
        /// camera count and layout ID. It must also agree camera by camera, in position order, in
        /// camera ID, position and PTZ preset. A missing name or any difference returns false.
        /// </summary>
        public bool GroupExistsInFull(CameraGroup GroupToTest)
        {
            CameraGroup foundGroup = this.GetGroupByName(GroupToTest.CameraGroupName);
            if (foundGroup == null)
            {
                return false;
            }
            else
            {
                //  Check Name/ID, ORDER, Num Cams, Layout ID
                if (foundGroup.CameraGroupID != GroupToTest.CameraGroupID)
                {
                    return false;
                }
                //!Inclusion in Schedule Not needed - Cameras assigned to particular schedule
                //!Nest Groups - Not checked - Trees / Leaves defined in this class based on group order
                //!If there are NO cameras in the camera group, it's a Tree not a Leaf
                //!Unfortunately, you can have no cameras assigned to a leaf  (May be a place holder for later)
                //! It gets tricky because you can move from a tree to a leaf by assigning cameras
                //! But that's an edge case we can assume isn't an issue

                //!!!IMPORTANT: Next group grabs the NEXT ONE not the same one, if there are no groups in the itemcollection, would grab the same one
                //!!!But you'll never get a leaf group with no cameras assigned to it
                if (foundGroup.OrderOfCameraGroup != GroupToTest.OrderOfCameraGroup)
                {
                    return false;
                }
                //!Camera Cycle Interval NOT NEEDED - Cycle handling for the group is the same on each layout
                if (foundGroup.CamerasInGroup.Count != GroupToTest.CamerasInGroup.Count)
                {
                    return false;
                }
                if (foundGroup.CameraLayoutID != GroupToTest.CameraLayoutID)
                {
                    return false;
                }

                // Walks both groups in step. Each round asks each group for the camera after the
                // position reached so far in the stored group, starting from -1 to get the first
                // camera. Equal counts were checked above, so the loop ends when the stored group
                // has no further camera.
                if (foundGroup.CamerasInGroup.Count > 0)
                {
                    CameraInGroup eachCamera = foundGroup.NextCameraAfterPosition(-1);
                    int currentCamPosition = -1;
                    while (eachCamera != null)
                    {
                        CameraInGroup cameraToTest = GroupToTest.NextCameraAfterPosition(currentCamPosition);
                        if (cameraToTest == null)
                        {
                            return false;
                        }
                        if (eachCamera.CameraID != cameraToTest.CameraID)
                        {
                            return false;
                        }
                        if (eachCamera.PositionInGroup != cameraToTest.PositionInGroup)
                        {
                            return false;
                        }
                        // Presets are compared only when both cameras have PTZPresetsWillBeSaved
                        // set; otherwise preset data is ignored. Fisheye presets compare the X, Y
                        // and Z values, and other presets compare PTZPresetNumber.
                        if (eachCamera.PTZPresetsWillBeSaved && cameraToTest.PTZPresetsWillBeSaved)
                        {
                            if (eachCamera.PTZPresetDefined() != cameraToTest.PTZPresetDefined())
                            {
                                return false;
                            }
                            else
                            {
                                if (eachCamera.PTZPresetDefined())
                                {
                                    if (eachCamera.PTZPresetFishEye() != cameraToTest.PTZPresetFishEye())
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        if (eachCamera.PTZPresetFishEye())
                                        {
                                            if (eachCamera.PTZPresetX != cameraToTest.PTZPresetX || eachCamera.PTZPresetY != cameraToTest.PTZPresetY || eachCamera.PTZPresetZ != cameraToTest.PTZPresetZ)
                                            {
                                                return false;
                                            }
                                        }//if (eachCamera.PTZPresetFishEye())
                                        else
                                        {
                                            if (eachCamera.PTZPresetNumber != cameraToTest.PTZPresetNumber)
                                            {
                                                return false;
                                            }
                                        }
                                    }//if (eachCamera.PTZPresetFishEye() != cameraToTest.PTZPresetFishEye())
                                }//if (eachCamera.PTZPresetDefined())
                            }//if (eachCamera.PTZPresetDefined() != cameraToTest.PTZPresetDefined())
                        }//if (eachCamera.PTZPresetsWillBeSaved && cameraToTest.PTZPresetsWillBeSaved)

                        // Advances from the stored camera's position; the tested group is queried
                        // with the same position on the next round, so equal positions keep the
                        // two walks aligned.
                        currentCamPosition = eachCamera.PositionInGroup;
                        eachCamera = foundGroup.NextCameraAfterPosition(currentCamPosition);
                    }//while (eachCamera != null)
                }//if (foundGroup.CamerasInGroup.Count > 0)
            }//if (foundGroup == null)
            return true;
        }
        /// <summary>
        /// Adds the group as given, without copying it and without checking for duplicate names or
        /// IDs.
        /// </summary>
        public void AddGroup(CameraGroup grp)
        {
            _cameraGroups.Add(grp);
        }

        public CameraGroups()
        {
            _cameraGroups = new List<CameraGroup>();
        }
        /// <summary>
        /// Copies each group with the CameraGroup copy constructor, so the new collection holds its
        /// own group instances.
        /// </summary>
        public CameraGroups(CameraGroups CopyMe)
        {
            _cameraGroups = new List<CameraGroup>();
            foreach (CameraGroup grp in CopyMe.CameraGroupList)
            {
                CameraGroup _curGrp = new CameraGroup(grp);
                _cameraGroups.Add(_curGrp);
            }
        }
    }

    /// <summary>
    /// An analytics zone type: a short ID and a description that the setter stores trimmed.
    /// </summary>
    [Serializable]
    public class AnalyticsZoneType
    {
        private short _analyticZoneTypeID;
        private string _analyticZoneTypeDesc = "";

        public short AnalyticZoneTypeID
        {
            get { return _analyticZoneTypeID; }
            set { _analyticZoneTypeID = value; }
        }
        public string AnalyticZoneTypeDescription
        {
            get { return _analyticZoneTypeDesc; }
            set { _analyticZoneTypeDesc = value.Trim(); }
        }
        public AnalyticsZoneType() { }
        /// <summary>
        /// The description goes through the setter, so it is trimmed and null is not accepted.
        /// </summary>
        public AnalyticsZoneType(short zonetypeid, string zonetypedesc)
        {
            this.AnalyticZoneTypeID = zonetypeid;
            this.AnalyticZoneTypeDescription = zonetypedesc;
        }
        public AnalyticsZoneType(AnalyticsZoneType copyFrom)
        {
            this.AnalyticZoneTypeDescription = copyFrom.AnalyticZoneTypeDescription;
            this.AnalyticZoneTypeID = copyFrom.AnalyticZoneTypeID;
        }
    }

    /// <summary>
    /// One action run by an EventAction. ASID identifies it, and both SequenceOrder and
    /// CameraGroupID treat non-positive values as unset.
    /// </summary>
    [Serializable]
    public class ActionSequence
    {
        private string _myGUID = "";
        private bool _isEnabled = true;
        private bool _isToast = false;
        private bool _sendToCentral = false;
        /// <summary>
        /// Zero until a positive value is set, because the setter ignores zero and negative values.
        /// </summary>
        private short _seqOrder = 0;
        /// <summary>
        /// -1 means no group; HasCameraGroup treats any value up to zero as none.
        /// </summary>
        private int _cameraGroupID = -1;
        private bool _logToDatabaseAsEvent = false;
        private ActionSequenceIPDecoder _actionIPDecoder = null;
        public ActionSequence()
        {

        }
        /// <summary>
        /// Copies every field through the setters. The IP decoder is copied with its own copy
        /// constructor only when present, and otherwise stays null.
        /// </summary>
        public ActionSequence(ActionSequence copyMe)
        {
            this.ASID = copyMe.ASID;
            this.IsEnabled = copyMe.IsEnabled;
            this.IsToast = copyMe.IsToast;
            this.SendToCentral = copyMe.SendToCentral;
            this.SequenceOrder = copyMe.SequenceOrder;
            this.LogToDatabaseAsEvent = copyMe.LogToDatabaseAsEvent;
            this.CameraGroupID = copyMe.CameraGroupID;
            if (copyMe.ActionIPDecoder != null)
            {
                this.ActionIPDecoder = new ActionSequenceIPDecoder(copyMe.ActionIPDecoder);
            }
            this.AudioAlertFile = copyMe.AudioAlertFile;
        }
        public string ASID
        {
            // Normalized on both read and write, so an ID compared with ASID matches regardless of
            // case as long as it is upper-cased too.
            get { return _myGUID.Trim().ToUpper(); }
            set { _myGUID = value.Trim().ToUpper(); }
        }
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }
        public bool IsToast
        {
            get { return _isToast; }
            set { _isToast = value; }
        }
        public bool SendToCentral
        {
            get { return _sendToCentral; }
            set { _sendToCentral = value; }
        }
        public short SequenceOrder
        {
            get { return _seqOrder; }
            // Values of zero or below are ignored, so the previous order is kept.
            set { if (value > 0) { _seqOrder = value; } }
        }
        public bool LogToDatabaseAsEvent
        {
            get { return _logToDatabaseAsEvent; }
            set { _logToDatabaseAsEvent = value; }
        }
        public ActionSequenceIPDecoder ActionIPDecoder
        {
            get { return _actionIPDecoder; }
            set { _actionIPDecoder = value; }
        }
        public int CameraGroupID
        {
            get { return _cameraGroupID; }
            set { _cameraGroupID = value; }
        }
        public string AudioAlertFile { get; set; }
        /// <summary>
        /// Only IDs above zero count as a group, so both the default -1 and 0 mean none.
        /// </summary>
        public bool HasCameraGroup()
        {
            return (this.CameraGroupID > 0);
        }
        /// <summary>
        /// Returns null when there is no group, or when no group in the list has this ID.
        /// </summary>
        public CameraGroup GetCameraGroup(List<CameraGroup> camGroups)
        {
            if (this.HasCameraGroup())
            {
                CameraGroup cg = camGroups.Find(c => c.CameraGroupID == this.CameraGroupID);
                return cg;
            }
            return null;
        }
        public CameraGroup GetCameraGroup(CameraGroups camGroups)
        {
            if (this.HasCameraGroup())
            {
                return camGroups.GetGroupByGroupID(this.CameraGroupID);
            }
            return null;
        }
        public void CameraIDSwap(Dictionary<int, int> Old_New_CameraIDs)
        {
        }
        /// <summary>
        /// Replaces CameraGroupID with its mapped value when the map has an entry for it; unmapped
        /// IDs and sequences without a group stay unchanged. Example: with the map {4: 9}, a
        /// sequence in group 4 moves to group 9, while one in group 5 stays.
        /// </summary>
        public void CameraGroupIDSwap(Dictionary<int, int> Old_New_CameraGroupIDs)
        {
            if (this.HasCameraGroup())
            {
                int swapID = 0;
                if (Old_New_CameraGroupIDs.TryGetValue(this.CameraGroupID, out swapID))
                {
                    this.CameraGroupID = swapID;
                }
            }
        }
        /// <summary>
        /// When either side has a valid GUID, the two are equal exactly when their ASIDs match.
        /// Otherwise they are compared field by field: ASID, enabled, toast, central, order, camera
        /// group, audio file and IP decoder.
        /// </summary>
        public bool IsEqualTo(ActionSequence testMe)
        {
            if (this.GuidIsOK() || testMe.GuidIsOK())
            {
                return this.ASID == testMe.ASID;
            }
            //! Otherwise we have to compare the two Action Sequences
            if (this.ASID != testMe.ASID) { return false; }
            if (this.IsEnabled != testMe.IsEnabled) { return false; }
            if (this.IsToast != testMe.IsToast) { return false; }
            if (this.SendToCentral != testMe.SendToCentral) { return false; }
            if (this.SequenceOrder != testMe.SequenceOrder) { return false; }
            if (this.CameraGroupID != testMe.CameraGroupID) { return false; }
            if (this.AudioAlertFile != testMe.AudioAlertFile) { return false; }
            // Two null decoders count as equal; a non-null decoder decides through its own
            // IsEqualTo.
            if (this.ActionIPDecoder == null)
            {
                if (testMe.ActionIPDecoder != null) { return false; }
            }
            else
            {
                if (!this.ActionIPDecoder.IsEqualTo(testMe.ActionIPDecoder))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same rule as EventAction.GuidIsOK: the raw field must be non-blank and accepted by
        /// myUtil.GuidISOK.
        /// </summary>
        public bool GuidIsOK()
        {
            return (_myGUID.Trim() != "" && myUtil.GuidISOK(_myGUID));
        }
    }

    /// <summary>
    /// A user account record; the copy constructor and SetEqual both copy all six fields.
    /// </summary>
    [Serializable]
    public class User
    {
        public User()
        {
        }

        public User(User obj)
        {
            m_UserID = obj.UserID;
            m_GroupID = obj.GroupID;
            m_Username = obj.Username;
            m_Password = obj.Password;
            m_UserType = obj.UserType;
            m_SystemAccount = obj.m_SystemAccount;
        }

        public int UserID
        {
            get { return m_UserID; }
            set { m_UserID = value; }
        }
        int m_UserID;

        public int GroupID
        {
            get { return m_GroupID; }
            set { m_GroupID = value; }
        }
        int m_GroupID;

        public string Username
        {
            get { return m_Username; }
            set { m_Username = value; }
        }
        string m_Username;

        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }
        string m_Password;

        public string UserType
        {
            get { return m_UserType; }
            set { m_UserType = value; }
        }
        string m_UserType;

        public bool SystemAccount
        {
            get
            {
                return m_SystemAccount;
            }
            set
            {
                m_SystemAccount = value;
            }
        }
        bool m_SystemAccount = false;

        /// <summary>
        /// Overwrites this user's fields with those of user, keeping this instance and any
        /// references to it.
        /// </summary>
        public void SetEqual(User user)
        {
            this.m_UserID = user.UserID;
            this.m_GroupID  = user.GroupID;
            this.m_UserType = user.UserType;
            this.m_Username = user.m_Username;
            this.m_Password = user.Password;
            this.m_SystemAccount = user.SystemAccount;
        }
    }

    /// <summary>
    /// A group ID and group type pair; the copy constructor copies both.
    /// </summary>
    [Serializable]
    public class UserGroups
    {
        public UserGroups()
        {
        }

        public UserGroups(UserGroups obj)
        {
            m_GroupID = obj.GroupID;
            m_GroupType = obj.GroupType;
        }

        public int GroupID
        {
            get { return m_GroupID; }
            set { m_GroupID = value; }
        }
        int m_GroupID;

        public string GroupType
        {
            get { return m_GroupType; }
            set { m_GroupType = value; }
        }
        string m_GroupType;
    }

    /// <summary>
    /// Links a user to a camera, carrying the camera's number and name alongside its ID.
    /// </summary>
    [Serializable]
    public class UserCameras
    {
        public UserCameras()
        {
        }

        public UserCameras(UserCameras obj)
        {
            m_UserID = obj.UserID;
            m_CameraID = obj.CameraID;
            m_CameraNumber = obj.CameraNumber;
            m_CameraName = obj.CameraName;
        }

        public int UserID
        {
            get { return m_UserID; }
            set { m_UserID = value; }
        }
        int m_UserID;

        public int CameraID
        {
            get { return m_CameraID; }
            set { m_CameraID = value; }
        }
        int m_CameraID;

        public int CameraNumber
        {
            get { return m_CameraNumber; }
            set { m_CameraNumber = value; }
        }
        int m_CameraNumber;

        public string CameraName
        {
            get { return m_CameraName; }
            set { m_CameraName = value; }
        }
        string m_CameraName;
    }

    /// <summary>
    /// Camera schedules for one date, flagged as default or not. The collection can be enumerated
    /// and indexed by position, while SetSchedule and RemoveSchedule address entries by camera ID.
    /// </summary>
    [Serializable]
    public class RecordingSchedule : IEnumerable<CameraSchedule>
    {
        DateTime m_date;
        bool m_default;
        CameraSchedules m_cameraSchedules;

        /// <summary>
        /// Starts as a default schedule for today with no camera entries.
        /// </summary>
        public RecordingSchedule()
            : this(DateTime.Today, true, null)
        {
        }

        /// <summary>
        /// A null source gives the same state as the parameterless constructor. Otherwise the date
        /// and flag are copied, and the camera schedules are built from the source, which is itself
        /// an enumerable of CameraSchedule.
        /// </summary>
        public RecordingSchedule(RecordingSchedule obj)
        {
            if (obj == null)
            {
                m_date = DateTime.Today;
                m_default = true;
                m_cameraSchedules = new CameraSchedules();
            }
            else
            {
                m_date = obj.m_date;
                m_default = obj.m_default;
                m_cameraSchedules = new CameraSchedules(obj);
            }
        }

        public RecordingSchedule(DateTime date, bool isDefault)
            : this(date, isDefault, null)
        {
        }

        /// <summary>
        /// A null collection gives an empty set of camera schedules; otherwise CameraSchedules is
        /// built from the given entries.
        /// </summary>
        public RecordingSchedule(DateTime date, bool isDefault, ICollection<CameraSchedule> schedules)
        {
            m_date = date;
            m_default = isDefault;
            if (schedules == null)
            {
                m_cameraSchedules = new CameraSchedules();
            }
            else
            {
                m_cameraSchedules = new CameraSchedules(schedules);
            }
        }

        public DateTime Date
        {
            get { return m_date; }
            set
            {
                m_date = value;
            }
        }

        public bool IsDefault
        {
            get { return m_default; }
            set
            {
                m_default = value;
            }
        }

        /// <summary>
        /// Non-default schedules are named by their date text, and default ones by day type.
        /// Example: a default schedule dated on a Saturday is named "WEEKEND DEFAULT".
        /// </summary>
        public string Name
        {
            get
            {
                if (!m_default)
                {
                    return m_date.ToString();
                }
                return GetDefaultScheduleName(m_date);
            }
        }

        public int CameraCount
        {
            get { return m_cameraSchedules.Count; }
        }

        /// <summary>
        /// Gets the schedule for the given index
        /// </summary>
        /// <param name="index">The index (NOT camera number)</param>
        /// <returns></returns>
        public CameraSchedule this[int index]
        {
            // Through the Collection<CameraSchedule> view, the base positional indexer is used, so
            // index is a position counted from zero.
            get
            {
                Collection<CameraSchedule> schedulesByIndex = m_cameraSchedules;
                return schedulesByIndex[index];
            }
        }

        public IEnumerator<CameraSchedule> GetEnumerator()
        {
            return m_cameraSchedules.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_cameraSchedules.GetEnumerator();
        }

        /// <summary>
        /// Looks the entry up with the CameraSchedules int indexer and returns its Schedule; any
        /// exception during the lookup is swallowed and gives null.
        /// </summary>
        public string GetScheduleForCamera(int cameraNumber)
        {
            try
            {
                return m_cameraSchedules[cameraNumber].Schedule;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a new CameraSchedule and upserts it with the overload below.
        /// </summary>
        public void SetSchedule(int cameraID, string schedule)
        {
            SetSchedule(new CameraSchedule(cameraID, schedule));
        }

        /// <summary>
        /// Updates the stored entry for the same camera ID in place, copying only its Schedule;
        /// when the camera has no entry yet, the given object itself is added.
        /// </summary>
        public void SetSchedule(CameraSchedule cameraSchedule)
        {
            if (m_cameraSchedules.Contains(cameraSchedule.CameraID))
            {
                // update existing schedule
                m_cameraSchedules[cameraSchedule.CameraID].Schedule = cameraSchedule.Schedule;
            }
            else
            {
                m_cameraSchedules.Add(cameraSchedule);
            }
        }

        /// <summary>
        /// Removes the entry for cameraID through CameraSchedules.Remove; the object overload below
        /// only forwards its CameraID.
        /// </summary>
        public void RemoveSchedule(int cameraID)
        {
            m_cameraSchedules.Remove(cameraID);
        }

        public void RemoveSchedule(CameraSchedule cameraSchedule)
        {
            RemoveSchedule(cameraSchedule.CameraID);
        }
        /// <summary>
        /// Maps Monday to Friday to "WEEKDAY DEFAULT" and Saturday and Sunday to "WEEKEND DEFAULT";
        /// the default branch serves only values outside the seven named days and returns the date
        /// text.
        /// </summary>
        public static string GetDefaultScheduleName(DateTime date)
        {
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                case DayOfWeek.Tuesday:
                case DayOfWeek.Wednesday:
                case DayOfWeek.Thursday:
                case DayOfWeek.Friday:
                    return "WEEKDAY DEFAULT";
                case DayOfWeek.Sunday:
                case DayOfWeek.Saturday:
                    return "WEEKEND DEFAULT";
                default:
                    return date.ToString();
            }
        }
    }

    /// <summary>
    /// Record of one POS database backup: start and end times, outcome, attempt count and a
    /// TransactionIDMax value.
    /// </summary>
    [Serializable]
    public class POSDBBackupLog
    {
        public POSDBBackupLog() { }
        /// <summary>
        /// Copies all six values through the properties.
        /// </summary>
        public POSDBBackupLog(POSDBBackupLog copyMe)
        {
            this.BackupEnd = copyMe.BackupEnd;
            this.BackupStarted = copyMe.BackupStarted;
            this.IsBackupOK = copyMe.IsBackupOK;
            this.NumberOfAttempts = copyMe.NumberOfAttempts;
            this.TransactionIDMax = copyMe.TransactionIDMax;
            this.LogEntryDate = copyMe.LogEntryDate;
        }
        /// <summary>
        /// Dates start at DateTime.MinValue, TransactionIDMax at int.MinValue and the attempt count
        /// at zero until they are assigned.
        /// </summary>
        private DateTime _logDate = DateTime.MinValue;
        private DateTime _backupStart = DateTime.MinValue;
        private DateTime _backupEnd = DateTime.MinValue;
        private bool _isOK;
        private int _transMax = int.MinValue;
        private int _numAttempts = 0;

        public DateTime LogEntryDate
        {
            get { return _logDate; }
            set { _logDate = value; }
        }
        public DateTime BackupStarted
        {
            get { return _backupStart; }
            set { _backupStart = value; }
        }
        public DateTime BackupEnd
        {
            get { return _backupEnd; }
            set { _backupEnd = value; }
        }
        public bool IsBackupOK
        {
            get { return _isOK; }
            set { _isOK = value; }
        }
        public int TransactionIDMax
        {
            get { return _transMax; }
            set { _transMax = value; }
        }
        public int NumberOfAttempts
        {
            get { return _numAttempts; }
            set { _numAttempts = value; }
        }
    }
}
