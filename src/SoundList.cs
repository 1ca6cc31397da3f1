/*
 * String names of audio clips, passed to Sound's PlayEffect or PlayBg, which add Sound/effect/ or
 * Sound/bgm/ in front to load them from Resources.
 */
using UnityEngine;


public class SoundList
{
    public const string button = "button";
    /// <summary>
    /// The constant's name differs from the clip it selects: PlayBg(lobbyBgm) loads Sound/bgm/BGM.
    /// </summary>
    public const string lobbyBgm = "BGM";
    public const string button_spin = "button_spin";
    public const string spin_stop = "spin_stop";
    public const string spin_stop_1 = "spin_stop_1";
    public const string ReelStop = "ReelStop";
    public const string shopOpen = "shopOpen";
    public const string button_rate_up = "button_rate_up";
    public const string button_rate_down = "button_rate_down";
    public const string Slotfire = "Slotfire";
    public const string snd_locked = "snd_locked";
    public const string coins_fly_to_meter = "coins_fly_to_meter";
    public const string splash_screen_collect_button = "splash_screen_collect_button";
    public const string tokens_fly_to_meter = "tokens_fly_to_meter";
    public const string bw_amazing = "bw_amazing";
    public const string bw_great = "bw_great";
    public const string bw_inconcievable = "bw_inconcievable";
    public const string bw_incredible = "bw_incredible";
    public const string sound_panning_boom = "sound_panning_boom";
    public const string Turbo_n = "Turbo_n";
    public const string TurboClick = "TurboClick";
    public const string meter_stops = "meter_stops";
    public const string bonus = "bonus";
    public const string buttonClick = "buttonClick";
    public const string formOpen = "formOpen";
    public const string formClose = "formClose";
    public const string menuOpen = "menuOpen";
    public const string menuClose = "menuClose";
    public const string SpinWinAnmSound = "SpinWinAnmSound";
    public const string BigWinSound = "BigWinSound";
    public const string MidWinSound = "MidWinSound";
    public const string Loot_Click_Button_Action = "Loot_Click_Button_Action";
    /// <summary>
    /// maxBet selects the clip global_max_bet, so search for the string value, not the constant
    /// name, when looking for the file.
    /// </summary>
    public const string maxBet = "global_max_bet";
    /// <summary>
    /// The value contains a hyphen, which the constant name replaces with an underscore.
    /// </summary>
    public const string groupfinder_player_declined = "groupfinder-player_declined";
    public const string announcer_awesome = "announcer_awesome";
    public const string announcer_great = "announcer_great";
    public const string announcer_nice = "announcer_nice";
    public const string audio_ui_menu_switch = "audio_ui_menu_switch";
    public const string gravity_bullet_fire = "gravity_bullet_fire";
    public const string indra_explosion = "indra_explosion";


    /// <summary>
    /// Plays the button clip at full volume through the shared Sound instance, so it needs that
    /// instance's Awake to have run.
    /// </summary>
    public static void PlayClose()
    {
        Sound.instances.PlayEffect(SoundList.button, 1);
    }
    /// <summary>
    /// These four are static fields rather than constants; the first three can be reassigned at
    /// runtime, while EF_KaiBaoXiang is readonly.
    /// </summary>
    internal static string EF_fanpai = "EF_fanpai";
    internal static string sound_double_fail = "sound_double_fail";
    internal static string luckyclover_wild_in_show = "luckyclover_wild_in_show";
    internal static readonly string EF_KaiBaoXiang = "EF_KaiBaoXiang";
}
