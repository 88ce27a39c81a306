/*
 * Wraps the Android analytics plugin so the rest of the program can record named events without
 * building their parameters itself. Game.Start calls Initialize to open the session and then logs
 * the launch event. The other methods each pack their arguments into a string dictionary under
 * fixed parameter names and send one event.
 */
using UnityEngine;
using System.Collections.Generic;

public class MetricsController {

    public enum eMetrics
    {
        LAUNCH_METRIC,
        PATTERN_SELECTION_METRIC,
        NUM_METRICS
    }

    public MetricsController()
    {
       
    }
    public void Initialize()
    {
        FlurryAndroid.onStartSession ("YOUR_FLURRY_API_KEY", false, false);
    }
    
    public void AddLauchMetric()
    {
        FlurryAndroid.logEvent("Launch_v4");
    }
    
    public void AddPatternSelectMetric(string patternID, string difficulty)
    {
            Dictionary<string, string> event_params = new Dictionary<string, string>();
            event_params.Add("patternID", patternID);
            event_params.Add("difficulty", difficulty);
            FlurryAndroid.logEvent ("PatternSelect_v4", event_params); 
    }
    
    public void AddModeSelectMetric(string modeString)
    {
        Dictionary<string, string> event_params = new Dictionary<string, string>();
        event_params.Add("mode", modeString);
        FlurryAndroid.logEvent("ModeSelection_v4", event_params); 
    }
    
    public void AddProductPurchaseMetric(string set)
    {
        Dictionary<string, string> event_params = new Dictionary<string, string>();
        event_params.Add("Set", set);
        FlurryAndroid.logEvent("Purchase_v4", event_params); 
    }
}
