/*
 * Holds one decoder's settings within an action sequence: a decoder identifier kept trimmed and
 * upper-cased, strobe and picture-in-picture flags, a channel number and a timeout. The copy
 * constructor and IsEqualTo copy or compare these settings, and GetIPDecoder looks up the matching
 * decoder in a supplied list.
 */
using System;
using System.Collections.Generic;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class ActionSequenceIPDecoder
    {
        private string _myGuid = "";
        private bool _strobe = false;
        private bool _pictureInPicture = false;
        private int _changeChannel = 0;
        private int _timeoutSeconds = 0;
        public ActionSequenceIPDecoder() { }
        public ActionSequenceIPDecoder(ActionSequenceIPDecoder copyMe)
        {
            this.DecoderGuid = copyMe.DecoderGuid;
            this.ChangeChannel = copyMe.ChangeChannel;
            this.EnablePictureInPicture = copyMe.EnablePictureInPicture;
            this.EnableStrobe = copyMe.EnableStrobe;
            this.TimeoutSeconds = copyMe.TimeoutSeconds;
        }
        /// <summary>
        /// Both accessors normalise, so " ab" and "AB" match in IsEqualTo and GetIPDecoder;
        /// assigning null throws because Trim is called on it.
        /// </summary>
        public string DecoderGuid { get { return _myGuid.Trim().ToUpper(); } set { _myGuid = value.Trim().ToUpper(); } }
        public bool EnableStrobe { get { return _strobe; } set { _strobe = value; } }
        public bool EnablePictureInPicture { get { return _pictureInPicture; } set { _pictureInPicture = value; } }
        public int ChangeChannel { get { return _changeChannel; } set { _changeChannel = value; } }
        public int TimeoutSeconds { get { return _timeoutSeconds; } set { _timeoutSeconds = value; } }
        public bool GuidIsOK()
        {
            // Empty or whitespace-only identifiers are rejected before the format check.
            if (_myGuid.Trim() == "") {return false; }
            return myUtil.GuidISOK(_myGuid);
        }
        /// <summary>
        /// TimeoutSeconds is not compared, so settings that differ only in timeout count as equal.
        /// </summary>
        public bool IsEqualTo(ActionSequenceIPDecoder checkMe)
        {
            if (checkMe == null) { return false; }
            if (this.DecoderGuid != checkMe.DecoderGuid) { return false; }
            if (this.ChangeChannel != checkMe.ChangeChannel) { return false; }
            if (this.EnablePictureInPicture != checkMe.EnablePictureInPicture) { return false; }
            if (this.EnableStrobe != checkMe.EnableStrobe) { return false; }
            return true;
        }
        public IPDecoder GetIPDecoder(List<IPDecoder> allIPDecoders)
        {
            // The list entry's identifier is upper-cased but not trimmed; Find returns null when
            // nothing matches.
            IPDecoder result = allIPDecoders.Find(checkMe => checkMe.DecoderGuid.ToUpper() == this.DecoderGuid);
            return result;
        }
    }
}
