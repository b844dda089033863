/*
 * Declares getter and setter pairs for radio station restrictions: the settings view and simple
 * mode, then, separately for browsing and for mass ripping, a minimum bitrate and an enable flag
 * per format (MP3, AAC, WMA), a song detection rate and a flag for complete songs only, plus a
 * multistream filter and whether blacklisted stations are shown.
 */
namespace ManagedInterfaces
{
  public interface IRadioStationsRestrictionsCfg
  {
    int getCurrentSettingsView();
    void setCurrentSettingsView(int settings);

    int getRadioSettingsSimpleMode();
    void setRadioSettingsSimpleMode(int value);

    // Browsing MP3

    // getMin... / setMin... Komplettbenennungen eindeutig
    int getMinMP3BrowseBitrate();
    /// <summary>
    /// Getters list AAC before WMA but setters list WMA before AAC, so match each getter to its
    /// setter by name rather than by position.
    /// </summary>
    int getMinAACBrowseBitrate();
    int getMinWMABrowseBitrate();
    void setMinMP3BrowseBitrate(int bitrate);
    void setMinWMABrowseBitrate(int bitrate);
    void setMinAACBrowseBitrate(int bitrate);
    bool getEnableMP3Browse();
    bool getEnableWMABrowse();
    bool getEnableAACBrowse();
    void setEnableMP3Browse(bool b);
    void setEnableWMABrowse(bool b);
    void setEnableAACBrowse(bool b);

    // Mass Ripping MP3
    int getMinMP3MassRippingBitrate();
    /// <summary>
    /// The mass-ripping members repeat the browsing set under their own names, so each context
    /// keeps its own bitrate and enable value per format.
    /// </summary>
    int getMinAACMassRippingBitrate();
    int getMinWMAMassRippingBitrate();
    void setMinMP3MassRippingBitrate(int bitrate);
    void setMinWMAMassRippingBitrate(int bitrate);
    void setMinAACMassRippingBitrate(int bitrate);
    bool getEnableMP3MassRipping();
    bool getEnableWMAMassRipping();
    bool getEnableAACMassRipping();
    void setEnableMP3MassRipping(bool b);
    void setEnableWMAMassRipping(bool b);
    void setEnableAACMassRipping(bool b);

    //Show Multistreams
    int getShowMultiStreamsFilter();
    void setShowMultiStreamsFilter(int multi);

    // Song Detection Speed
    int getBrowsingSongDetectionRate();
    void setBrowsingSongDetectionRate(int rate);

    int getMassRippingSongDetectionRate();
    void setMassRippingSongDetectionRate(int rate);

    // Exclusively record stations with complete songs
    bool getBrowsingRecordabilityStationsCompleteSongs();
    void setBrowsingRecordabilityStationsCompleteSongs(bool b);

    bool getMassRippingRecordabilityStationsCompleteSongs();
    void setMassRippingRecordabilityStationsCompleteSongs(bool b);

    /// <summary>
    /// This pair declares the setter before the getter, unlike the pairs above; the order has no
    /// effect on implementers.
    /// </summary>
    void setShowBlackListedStations(bool b);
    bool getShowBlackListedStations();
  }
}
