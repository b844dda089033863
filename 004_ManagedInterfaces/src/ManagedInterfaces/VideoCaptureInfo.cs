/*
 * Holds video capture statistics as plain public fields. VideoCaptureStatus groups frame counts,
 * buffer use, quality values and rates by the stage that counted them: capturer, video buffer or
 * encoder. VideoCaptureEndStatus extends it with audio overflow figures. Nothing here computes or
 * checks a value; callers fill and read the fields directly.
 */
namespace ManagedInterfaces {
  public class VideoCaptureStatus {
    public double  videoFrameDurationSec;
    public long    capturedVideoFrames_byCapturer;
    public long    missedVideoFrames_byCapturer;
    public long    insertedVideoFrames_byCapturer;
    public long    droppedVideoFrames_byCapturer;
    public long    reconstructedVideoFrames_byCapturer;
    public double   reconstructedVideoFrameDurationMSec;
    public double  overallCapturedVideoFrameRate_byCapturer;     //in Frames per second
    public double  currentCapturedVideoFrameRate_byCapturer;     //in Frames per second
    public int     allVideoBuffers;
    public int     freeVideoBuffers;
    public int     videoBufferOverflowCount;
    public long    droppedVideoFrames_byVideoBufferOverflow;
    public double  currentQuality;
    public double  totalQuality;
    public long    droppedVideoFrames_byEncoder;  
    public long    insertedVideoFrames_byEncoder;    
    public double   overallDroppedAndInsertedVideoFrameSec_byEncoder;
    public double  currentDroppedAndInsertedVideoFrameRate_byEncoder;    
  }

  /// <summary>
  /// Because it derives from VideoCaptureStatus, every video counter is present here next to the
  /// audio loss durations.
  /// </summary>
  public class VideoCaptureEndStatus : VideoCaptureStatus {
    public int    audioBufferOverflowCount;
    public double droppedAudioDurationSec_byAudioBufferOverflow;
    public double droppedAudioDurationSec_byVideoBufferOverflow;
   }
}
