/*
 * Provides one shared instance, created on first access to Instance, which then runs its Init
 * step.
 */
using UnityEngine;
using LitJson;
public class RateUsData {
    private static RateUsData _instance;

    public RateUsData() {

    }
    public static RateUsData Instance {
        get {
            if (_instance == null) {
                _instance = new RateUsData();
                _instance.Init();
            }
            return _instance;
        }
    }

    private void Init() {

    }

}
