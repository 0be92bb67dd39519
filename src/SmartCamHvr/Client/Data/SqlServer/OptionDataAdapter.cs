using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer {
  /// <summary>
  /// Option DataAdapter.
  /// </summary>
  class OptionDataAdapter : OptionAdapter {

    // Database Connection
    SqlConnection m_connection;

    /// <summary>
    /// Public Constructor.
    /// </summary>
    public OptionDataAdapter() {
      // This connection is created and disposed here. The table adapters below are built without
      // it, so they do not use it.
      m_connection = SqlConnectionEx.Create();
    }

    /// <summary>
    /// Disposes managed resources
    /// </summary>
    protected override void DisposeManaged() {
      // Clearing the field after Dispose makes a second dispose do nothing.
      if (m_connection != null) {
        m_connection.Dispose();
        m_connection = null;
      }
    }

    /// <summary>
    /// Selects all options
    /// </summary>
    /// <returns>List of Options</returns>
    public override List<Option> SelectAll() {
      // Every call builds a short-lived table adapter and disposes it before returning.
      using (OptionTableAdapter adapter = new OptionTableAdapter()) {
        return adapter.SelectAll();
      }
    }

    /// <summary>
    /// Selects all options based on provided option names.
    /// </summary>
    /// <param name="optionNames">Options to load</param>
    /// <returns>List of Options</returns>
    public override List<Option> SelectAll(IList<string> optionNames) {
      // An empty name list gives an empty list without a database call.
      using (OptionTableAdapter adapter = new OptionTableAdapter()) {
        return adapter.SelectAll(optionNames);
      }
    }

    /// <summary>
    /// Public Load based on passed in key.
    /// </summary>
    /// <param name="optionName">Key used to load records.</param>
    /// <returns>Single record instance.</returns>
    public override Option Select(string optionName) {
      // Returns null when no option has that name.
      using (OptionTableAdapter adapter = new OptionTableAdapter()) {
        return adapter.Select(optionName);
      }
    }

    /// <summary>
    /// Public Save.
    /// </summary>
    /// <param name="value">Member to save.</param>
    public override int Save(Option value) {
      // Uses no transaction, so this save is committed by itself.
      using (OptionTableAdapter adapter = new OptionTableAdapter()) {
        return adapter.Save(value);
      }
    }

    /// <summary>
    /// Public Delete method.
    /// </summary>
    /// <param name="optionName">Key used to Delete records.</param>
    public override int Delete(string optionName) {
      using (OptionTableAdapter adapter = new OptionTableAdapter()) {
        return adapter.Delete(optionName);
      }
    }

    /// <summary>
    /// Queries the database based on selecton criteria returning the earliest and latest
    /// video file starting dates
    /// </summary>
    /// <param name="dtStart">Start Date of seach</param>
    /// <param name="dtEnd">End Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="dtMinDate">min date returned</param>
    /// <param name="dtMaxDate">max date returned</param>
    /// <returns>true if file found</returns>
    public override bool GetVideoFileDateMinMax(DateTime dtStart,
                                                DateTime dtEnd,
                                                int nCameraID,
                                                out DateTime dtMinDate,
                                                out DateTime dtMaxDate)
    {
      // The out values come straight from the table adapter. They are set even when the result is
      // false.
      using (OptionTableAdapter adapter = new OptionTableAdapter()) {
        return adapter.GetVideoFileDateMinMax(dtStart, dtEnd, nCameraID, out dtMinDate, out dtMaxDate);
      }
    }

    /// <summary>
    /// Queries the database based on selecton criteria returning information about
    /// the video file with earliest starting date
    /// </summary>
    /// <param name="dtStart">Start Date of seach</param>
    /// <param name="dtEnd">End Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="strFileName">if true returned filename</param>
    /// <param name="dtFileDateTime">if true returned date of earliest file</param>
    /// <param name="nFrameCount">frame count</param>
    /// <returns>true if file found</returns>
    public override bool GetVideoFileDateName(DateTime dtStart,
                                              DateTime dtEnd,
                                              int nCameraID,
                                              out string strFileName,
                                              out DateTime dtFileDateTime,
                                              out int nFrameCount)
    {
      using (OptionTableAdapter adapter = new OptionTableAdapter()) {
        return adapter.GetVideoFileDateName(dtStart, dtEnd, nCameraID, out strFileName, out dtFileDateTime, out nFrameCount);
      }
    }

    /// <summary>
    /// Queries the database based on selecton criteria returning information about
    /// the video file with latest starting date
    /// </summary>
    /// <param name="dtStart">Start Date of seach</param>
    /// <param name="dtEnd">End Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="strFileName">if true returned filename</param>
    /// <param name="dtFileDateTime">if true returned date of earliest file</param>
    /// <param name="nFrameCount">frame count</param>
    /// <returns>true if file found</returns>
    public override bool GetLastVideoFileDateName(DateTime dtStart,
                                                  DateTime dtEnd,
                                                  int nCameraID,
                                                  out string strFileName,
                                                  out DateTime dtFileDateTime,
                                                  out int nFrameCount)
    {
      using (OptionTableAdapter adapter = new OptionTableAdapter()) {
        return adapter.GetLastVideoFileDateName(dtStart, dtEnd, nCameraID, out strFileName, out dtFileDateTime, out nFrameCount);
      }
    }

    /// <summary>
    /// Queries the database based on selecton criteria returning information up to MaxNumFiles
    /// </summary>
    /// <param name="dtStart">Start Date of seach</param>
    /// <param name="dtEnd">End Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="nMaxFiles">max number of rows to return</param>
    /// <param name="strFileNames">returned filenames</param>
    /// <param name="nNumberofFiles">actual number of rows returned</param>
    /// <param name="dtFileDateTime">if true returned date of earliest file</param>
    /// <param name="nFrameCount">number of frames</param>
    /// <returns>true if file found</returns>
    public override bool GetVideoFileNames(DateTime dtStart,
                                           DateTime dtEnd,
                                           int nCameraID,
                                           int nMaxFiles,
                                           out string[] strFileNames,
                                           out int nNumberofFiles,
                                           out DateTime dtFileDateTime,
                                           out int nFrameCount)
    {
      using (OptionTableAdapter adapter = new OptionTableAdapter()) {
        return adapter.GetVideoFileNames(dtStart, dtEnd, nCameraID, nMaxFiles, out strFileNames,
                            out nNumberofFiles, out dtFileDateTime, out nFrameCount);
      }
    }

    /// <summary>
    /// Queries the database based on selecton criteria
    /// </summary>
    /// <param name="dtStart">Start Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="strFileName">if true returned filename</param>
    /// <returns>True if uploaded audio file found</returns>
    public override bool GetAudioFileName(DateTime dtStart,
                                          int nCameraID,
                                          out string strFileName)
    {
      using (OptionTableAdapter adapter = new OptionTableAdapter()) {
        return adapter.GetAudioFileName(dtStart, nCameraID, out strFileName);
      }
    }
  }
}
