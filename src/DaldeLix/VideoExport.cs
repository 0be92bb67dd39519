/*
 * Copies a list of recorded video files, frame by frame, into a new export folder, writing a fresh
 * .m4v stream and a matching .ctf trigger file for each source that opens, then records the
 * results in a .mm document beside that folder. StartExport sets up the paths and runs ThreadBody
 * on a low-priority thread. The loop alternates between HandleFrame, which copies one frame of the
 * open input, and a step that starts the next list entry, opening a new input and output when the
 * file name changes. Callers steer it through the cancel and pause events and poll IsDone and
 * IsFailed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using BelriMex.Utilities;
using BelriMex.Utility;

namespace DaldeLix
{
  public class VideoExport
  {
    public enum CancelResult
    {
      /// <summary>
      /// Codes a cancel handler writes into m_UserCancel: 1 removes the export folder and skips the
      /// .mm document, 2 keeps the files written so far and still writes it; zero means no cancel.
      /// </summary>
      CANCEL_AND_DELETE = 1,
      CANCEL_AND_PRESERVE,
    }

    /// <summary>
    /// Raised on moving to a list entry after the first, with the list count and the index of the
    /// entry being started.
    /// </summary>
    public delegate void NextFile(int total, int current);

    public event NextFile OnNextFile;

    public delegate void Done();

    public event Done OnDone;

    /// <summary>
    /// The handler may set cancel to a CancelResult value; it is asked on every pass of the export
    /// loop.
    /// </summary>
    public delegate void CancelRequest(ref int cancel);

    public event CancelRequest OnCancelRequest;

    /// <summary>
    /// The handler may set pause to true; it is asked only after passes that were not paused.
    /// </summary>
    public delegate void PauseRequest(ref bool pause);

    public event PauseRequest OnPauseRequest;

    public BelriMex.Utilities.eSampleType CameraSampleType { get { return m_CameraSampleType; } }

    /// <summary>
    /// Becomes true at the end of the thread, or at once if StartExport failed; the thread sets it
    /// before the .mm document is written.
    /// </summary>
    public bool IsDone()
    {
      return m_done;
    }

    public bool IsFailed()
    {
      return m_failed;
    }

    /// <summary>
    /// Write-only text that is copied into the .mm document.
    /// </summary>
    public string Notes
    {
      set
      {
        m_notes = value;
      }
    }
    /// <summary>
    /// Keeps the caller's list reference; entries are exported in list order, and consecutive
    /// entries with the same FileName share one input and one exported file.
    /// </summary>
    public VideoExport(List<VideoFile> listFiles)
    {
      m_listFiles = listFiles;
      m_listExport = new List<VideoFile>();
    }

    /// <summary>
    /// Splits the target into folder and base name: for C:\out\trip.mm the exported files go to
    /// C:\out\trip\ and the document to C:\out\trip.mm. Any failure before the thread starts marks
    /// the export failed and done.
    /// </summary>
    public void StartExport(string exportName)
    {
      try
      {
        m_exportPath = Path.GetDirectoryName(exportName);
        m_exportName = Path.GetFileNameWithoutExtension(exportName);
        m_exportPathDocument = m_exportPath + @"\";
        m_exportPath = m_exportPath + @"\" + m_exportName + @"\";

        Directory.CreateDirectory(m_exportPath);

        m_iFile = 0;

        m_Thread = new Thread(ThreadBody);

        m_Thread.Priority = ThreadPriority.Lowest;
        m_Thread.Start(this);
      }
      catch (Exception ex)
      {
        CLogFile.Log(ex);
        m_failed = true;
        m_done = true;
      }
    }

    private void RemoveDestinationFile(string fileName)
    {
      if (File.Exists(fileName))
        File.Delete(fileName);
    }

    #region "TriggerFrameData Fields"
    /// <summary>
    /// Trigger record of the frame HandleFrame is copying.
    /// </summary>
    private TriggerFileReader.TriggerFileRecord m_triggerFrameRecord;

    private TriggerFileReader tfr = null;

    /// <summary>
    /// Index into m_listFiles of the next entry to start.
    /// </summary>
    private int m_iFile = 0;
    /// <summary>
    /// Next frame index in the open input; reset only when a new input opens.
    /// </summary>
    private int m_iFrameCounter = 0;
    /// <summary>
    /// Frames written since the current entry started, added to its VideoFile.Frames when the loop
    /// moves on.
    /// </summary>
    private int m_framesRecorded = 0;
    /// <summary>
    /// Time window for copied frames; with m_start at MinValue every frame is copied.
    /// </summary>
    private DateTime m_start = DateTime.MinValue;
    private DateTime m_end = DateTime.MinValue;
    private uint totalFrames = 0;
    /// <summary>
    /// Byte position in the output .m4v where the next write lands, stored in each trigger record.
    /// </summary>
    private uint m_frameOffset = 0;
    /// <summary>
    /// Added to each source LastIFrameIndex so I-frame indexes are counted across the current
    /// output.
    /// </summary>
    private uint m_lastFileFrameIndex = 0;
    private int m_width = 0;
    private int m_height = 0;
    /// <summary>
    /// Cancel code from OnCancelRequest, see CancelResult; read again in finally to choose the
    /// cleanup.
    /// </summary>
    public int m_UserCancel = 0;
    public bool m_pause = false;
    #endregion

    /// <summary>
    /// Set by HandleFrame when a frame lies past m_end, ending the current input early.
    /// </summary>
    private bool m_nextFile = false;
    private TriggerFileWriter m_TriggerWriter = null;
    private FileStream m_m4vStream = null;
    private VideoFile m_prevFile = null;
    private List<VideoFile> m_listFiles;
    private string m_exportName;
    private string m_exportPath;
    private string m_exportPathDocument;
    private List<VideoFile> m_listExport;
    private BelriMex.Utilities.eSampleType m_CameraSampleType;
    private Thread m_Thread;

    public void ThreadBody(object data)
    {
      VideoFile exportFile = null;
      try
      {
        while (true)
        {
          if (OnCancelRequest != null) OnCancelRequest(ref m_UserCancel);
          // Any positive code ends the loop; finally then acts on the exact value.
          if (m_UserCancel > 0)
            break;
          // While paused the pass sleeps 100 ms and skips the pause event, so only a cancel or an
          // outside change to m_pause ends this state.
          if (m_pause)
          {
            System.Threading.Thread.Sleep(100);
            continue;
          }
          // Totals start at zero, so the first pass always goes to the entry-start branch.
          if (m_iFrameCounter < totalFrames && !m_nextFile)
          {
            HandleFrame();
          }
          else
          {
            if (m_iFile < m_listFiles.Count())
            {
              //Increment frame count for exported video
              m_nextFile = false;
              // Credits the frames copied so far to the previous exported file before starting
              // this entry.
              if (exportFile != null)
                exportFile.Frames += m_framesRecorded;
              m_framesRecorded = 0;

              // A new input and output open only when the file name changes; otherwise copying
              // continues in the same input at the same frame counter and into the same exported
              // file.
              if (m_prevFile == null || (m_prevFile != null && m_prevFile.FileName != m_listFiles[m_iFile].FileName))
              {
                CloseInput();
                // A source that fails to open is skipped, and no exported file is created for it.
                if (!OpenInput(m_listFiles[m_iFile].FileName))
                {
                  m_iFile++;
                  continue;
                }
                TriggerFileReader.TriggerFileRecord tfr_lastRecord;
                tfr.ReadFrame(0, out tfr_lastRecord);

                // The output base name is the source name plus the list index plus 100; index 2 of
                // cam1.m4v gives cam1_102.
                string fileName = string.Format("{0}_{1}", Path.GetFileNameWithoutExtension(m_listFiles[m_iFile].FileName), m_iFile + 100);
                CloseOutput();
                fileName = OpenOutput(fileName);

                // Describes the exported file with the source camera details and the bare .m4v
                // name, without folder.
                exportFile = new VideoFile();
                exportFile.CameraName = m_listFiles[m_iFile].CameraName;
                exportFile.CameraResolution = m_listFiles[m_iFile].CameraResolution;
                exportFile.CameraSampleType = m_listFiles[m_iFile].CameraSampleType;
                exportFile.CameraID = m_listFiles[m_iFile].CameraID;
                exportFile.StartAt = m_listFiles[m_iFile].StartAt;
                exportFile.FileName = fileName;
                m_listExport.Add(exportFile);
              }

              if (OnNextFile != null)
              {
                // Not raised for the first entry.
                if (m_iFile > 0)
                  OnNextFile(m_listFiles.Count, m_iFile);
              }

              m_prevFile = m_listFiles[m_iFile];
              m_iFile++;
            }
            else if (m_iFile >= m_listFiles.Count())
            {
              // No entry ever opened, so there is nothing to total.
              if (exportFile == null)
                break;
              exportFile.Frames += m_framesRecorded;
              break;
            }
          }
          
          if (OnPauseRequest != null)
            OnPauseRequest(ref m_pause);
        }
      }
      catch (Exception ex)
      {
        // m_done is still set in finally, and with no cancel OnDone still fires.
        CLogFile.Log(ex);
        m_failed = true;
      }
      finally
      {
        // On cancel the streams are closed here; without a cancel OnExportFinish closes them.
        if (m_UserCancel > 0)
        {
          Cleanup();

          if (m_UserCancel == (int)CancelResult.CANCEL_AND_DELETE)
          {
            try
            {
              // Deletes the files in the export folder and then the folder; an IOException stops
              // the removal and is ignored.
              string[] files = Directory.GetFiles(m_exportPath);
              for (int i = 0;i<files.Length;i++)
              {
                File.Delete(files[i]);
              }
              Directory.Delete(m_exportPath);
            }
            catch (IOException)
            {

            }
          }
        }
        m_done = true;
        // The .mm document lists every exported file, also after a failure or a preserving cancel.
        if (m_UserCancel != (int)CancelResult.CANCEL_AND_DELETE)
        {

          MovieMakerFile mMakerFile = new MovieMakerFile();
          mMakerFile.Name = m_exportName;
          mMakerFile.Notes = m_notes;
          mMakerFile.Time = DateTime.Now;
          mMakerFile.VideoList = m_listExport;
          mMakerFile.Serialize(m_exportPathDocument + m_exportName + ".mm");
        }
       
        // Only a run without cancel reaches OnDone.
        if(m_UserCancel == 0)
            OnExportFinish(new EventArgs());
      }
    }



    /// <summary>
    /// Copies the frame at m_iFrameCounter from input to output and advances the counter by one,
    /// whether or not the frame fell inside the time window.
    /// </summary>
    public void HandleFrame()
    {
      byte[] videoBuffer = new byte[0];
      tfr.ReadFrame((uint)m_iFrameCounter, out m_triggerFrameRecord);
      //write out the stream header before the first frame
      if (m_iFrameCounter == 0 || (m_iFrameCounter == 0 && m_iFile == 1))
      {
        // Frame 0 of each input copies the bytes before it, the stream header, to the output; if
        // frame 0 starts at byte 120, 120 bytes are copied and that frame is logged at offset 120.
        fs.SetPosition(0);
        videoBuffer = new byte[m_triggerFrameRecord.VideoFrameOffset];
        fs.Read(videoBuffer, 0, (int)m_triggerFrameRecord.VideoFrameOffset);
        m_m4vStream.Write(videoBuffer, 0, videoBuffer.Length);
        m_frameOffset += (uint)videoBuffer.Length;
      }

      // Frames with FrameTime inside m_start to m_end, both ends included, are copied.
      if (m_start == DateTime.MinValue || (m_start != DateTime.MinValue && m_triggerFrameRecord.FrameTime >= m_start && m_triggerFrameRecord.FrameTime <= m_end))
      {        
        fs.SetPosition(m_triggerFrameRecord.VideoFrameOffset);
        videoBuffer = new byte[m_triggerFrameRecord.VideoFrameSize];
        fs.Read(videoBuffer, 0, (int)m_triggerFrameRecord.VideoFrameSize);
        
        // Sensor and motion values are passed as new arrays.
        ushort[] sensors = new ushort[1];
        sensors[0] = m_triggerFrameRecord.SensorData;
        ushort[] motions = new ushort[m_triggerFrameRecord.MotionData.Length];
        Array.Copy(m_triggerFrameRecord.MotionData, motions, m_triggerFrameRecord.MotionData.Length);
        // The trigger entry stores the frame's position in the new .m4v and is written before the
        // frame bytes, whose length then advances m_frameOffset.
        m_TriggerWriter.WriteTriggerData(
            sensors,
            motions,
            m_triggerFrameRecord.FrameType,
            m_triggerFrameRecord.FrameTime,
            m_triggerFrameRecord.VideoFrameSize,
            m_frameOffset,
            m_lastFileFrameIndex + m_triggerFrameRecord.LastIFrameIndex);
        m_m4vStream.Write(videoBuffer, 0, videoBuffer.Length);
        m_frameOffset += (uint)videoBuffer.Length;
        m_framesRecorded++;
      }
      else if (m_start != DateTime.MinValue && m_triggerFrameRecord.FrameTime > m_end)
      {
        m_nextFile = true;
      }

      // At the last frame the sum reduces to m_iFrameCounter + 1, so a 300-frame input adds 300 to
      // m_lastFileFrameIndex.
      if (m_iFrameCounter == (tfr.Frames - ((uint)1)))
        m_lastFileFrameIndex = m_lastFileFrameIndex + m_triggerFrameRecord.LastIFrameIndex + ((uint)m_iFrameCounter - m_triggerFrameRecord.LastIFrameIndex + 1);

      m_iFrameCounter++;
    }

    /// <summary>
    /// Closes both streams, then raises OnDone.
    /// </summary>
    private void OnExportFinish(EventArgs e)
    {
      Cleanup();
      if (OnDone != null)
         OnDone();
    }

    /// <summary>
    /// Same-named files are deleted first because CreateNew throws if the .m4v exists; offsets
    /// restart at zero for the new output, and the bare .m4v name is returned.
    /// </summary>
    private string OpenOutput(string fileName)
    {
      string ctfName = m_exportPath + fileName + ".ctf";
      string m4vName = m_exportPath + fileName + ".m4v";

      RemoveDestinationFile(ctfName);
      RemoveDestinationFile(m4vName);

      m_TriggerWriter = new TriggerFileWriter(ctfName, 0, 0);
      m_m4vStream = new System.IO.FileStream(m4vName, System.IO.FileMode.CreateNew);

      m_frameOffset = 0;
      m_lastFileFrameIndex = 0;
      return fileName + ".m4v";
    }

    private IFileReaderInterface fs;

    /// <summary>
    /// The trigger data comes from the .ctf beside the .m4v, and both readers go through the server
    /// when the connection is not local; any error is logged and returns false.
    /// </summary>
    private bool OpenInput(string fileName)
    {
      try
      {
        // open the input file and get initial infomration
        tfr = new TriggerFileReader(fileName.Replace(".m4v", ".ctf"), RemoteConnection.IsLocalHost ? null : RemoteConnection.ServerAddress);

        if (RemoteConnection.IsLocalHost)
          fs = new FileReader();
        else
        {
          fs = new FileReaderRemoting();
          fs.SetRemoteAddress(RemoteConnection.ServerAddress);
        }

        fs.Open(fileName);
        
        m_iFrameCounter = 0;
        totalFrames = tfr.Frames;
      }
      catch (Exception ex)
      {
        CLogFile.Log(ex);
        return false;
      }
      return true;
    }

    /// <summary>
    /// The .m4v is signed by name only after it is flushed and closed, so signing sees the finished
    /// file; fields are nulled, so a second call does nothing.
    /// </summary>
    private void CloseOutput()
    {
      if (m_TriggerWriter != null)
      {
        m_TriggerWriter.Dispose();
        m_TriggerWriter = null;
      }

      if (m_m4vStream != null)
      {
        String fileName = m_m4vStream.Name;
        m_m4vStream.Flush();
        m_m4vStream.Close();
        m_m4vStream.Dispose();
        m_m4vStream = null;
        //slightly wonky, but better than re-write
        BelriMex.Utility.CryptoHelper.SignFile(fileName);
      }
    }

    /// <summary>
    /// Nulls both readers so repeat calls do nothing.
    /// </summary>
    private void CloseInput()
    {
      if (fs != null)
      {
        fs.Close();
        fs = null;
      }
      if (tfr != null)
      {
        tfr.Dispose();
        tfr = null;
      }
    }

    private void Cleanup()
    {
      CloseInput();
      CloseOutput();
    }

    private bool m_done = false;

    private bool m_failed = false;

    private string m_notes;

    /// <summary>
    /// Folder that holds the .mm document, with a trailing backslash.
    /// </summary>
    public string ExportPath { get { return m_exportPathDocument; } }
  }
}
