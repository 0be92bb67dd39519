using System;
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.SqlServer;

namespace BelriMex.SmartCamHvr.Client.Data.DataAccess {
  /// <summary>
  /// Option Adapter
  /// </summary>
  public abstract class OptionAdapter : DisposableObject {
    /// <summary>
    /// Public Select All Members.
    /// </summary>
    public abstract List<Option> SelectAll();

    /// <summary>
    /// Public Select All Members passing in member names.
    /// </summary>
    /// <param name="optionNames">Member Options to Load.</param>
    public abstract List<Option> SelectAll(IList<string> optionNames);

    /// <summary>
    /// Public Load based on passed in key.
    /// </summary>
    /// <param name="optionName">Key used to load records.</param>
    /// <returns>Single record instance.</returns>
    public abstract Option Select(string optionName);

    /// <summary>
    /// Public Save.
    /// </summary>
    /// <param name="value">Member to save.</param>
    public abstract int Save(Option value);

    /// <summary>
    /// Public Delete contract.
    /// </summary>
    /// <param name="optionName">Key used to Delete records.</param>
    public abstract int Delete(string optionName);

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
    public abstract bool GetVideoFileDateMinMax(DateTime dtStart,
                                                DateTime dtEnd,
                                                int nCameraID,
                                                out DateTime dtMinDate,
                                                out DateTime dtMaxDate);

    /// <summary>
    /// Queries the database based on selecton criteria returning information about
    /// the video file with first starting date
    /// </summary>
    /// <param name="dtStart">Start Date of seach</param>
    /// <param name="dtEnd">End Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="strFileName">if true returned filename</param>
    /// <param name="dtFileDateTime">if true returned date of earliest file</param>
    /// <param name="nFrameCount">frame count</param>
    /// <returns>true if file found</returns>
    public abstract bool GetVideoFileDateName(DateTime dtStart,
                                              DateTime dtEnd,
                                              int nCameraID,
                                              out string strFileName,
                                              out DateTime dtFileDateTime,
                                              out int nFrameCount);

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
    public abstract bool GetLastVideoFileDateName(DateTime dtStart,
                                                  DateTime dtEnd,
                                                  int nCameraID,
                                                  out string strFileName,
                                                  out DateTime dtFileDateTime,
                                                  out int nFrameCount);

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
    public abstract bool GetVideoFileNames(DateTime dtStart,
                                           DateTime dtEnd,
                                           int nCameraID,
                                           int nMaxFiles,
                                           out string[] strFileNames,
                                           out int nNumberofFiles,
                                           out DateTime dtFileDateTime,
                                           out int nFrameCount);

    /// <summary>
    /// Queries the database based on selecton criteria returning uploaded audio file names for the given
    /// minute
    /// </summary>
    /// <param name="dtStart">Start Date of search</param>
    /// <param name="nCameraID">camera id</param>
    /// <param name="strFileName">if true returned filename</param>
    /// <returns>True if uploaded audio file found</returns>
    public abstract bool GetAudioFileName(DateTime dtStart,
                                          int nCameraID,
                                          out string strFileName);

    #region Static Members
    /// <summary>
    /// Creates a new BelriMex.SmartCamHvr.Client.Data.DataAccess.OptionAdapter instance.
    /// </summary>
    public static OptionAdapter Create() {
      // Callers get the SQL Server implementation through this factory, so they depend only on the
      // abstract type.
      return new OptionDataAdapter();
    }
    #endregion // Static Members

    /// <summary>
    /// Public Delete method
    /// </summary>
    /// <param name="value">Member to delete.</param>
    public virtual int Delete(Option value) {
      // Deletes by name only. The other fields of the Option are not used.
      return Delete(value.Name);
    }
  }
}
