/*
 * Settings panel that shows three on/off switches and opens two more panels. Start reads the
 * stored flags once to set the switch sprites, then wires every button. Each toggle flips its
 * stored flag, reads it back and picks the sprite from the value read, so the image follows what
 * was stored. Only the background-music toggle also starts or stops playback, through the shared
 * FileC instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigOC : MonoBehaviour
{
    public Button bgMusicBtn;
    public Button gameMusicBtn;
    public Button roleSoundBtn;
    public Button developBtn;
    public Button closeBtn;
    public Button rolesBtn;
    public Image bgMusicImg;
    public Image gameMusicImg;
    public Image roleSoundImg;

    // Start is called before the first frame update
    void Start()
    {
        // Closing destroys the whole panel object, and with it every listener added here.
        closeBtn.onClick.AddListener (() =>
        {
            Destroy(gameObject);
        });
        
        bool bgMusicOn = UtilityFunc.BoolValueOfPref("bgMusicOn");
        bool gameMusicOn = UtilityFunc.BoolValueOfPref("gameMusicOn");
        bool roleSoundOn = UtilityFunc.BoolValueOfPref("roleSoundOn");

        // Only the off state is set here; when a flag is on, the sprite stays as the Image was set
        // up in the scene or prefab.
        if (!bgMusicOn) {
            bgMusicImg.sprite = Resources.Load("Images/Btn/btn_swith_off",typeof(Sprite)) as Sprite;
        }
        
        if (!gameMusicOn) {
            gameMusicImg.sprite = Resources.Load("Images/Btn/btn_swith_off",typeof(Sprite)) as Sprite;
        }
        
        if (!roleSoundOn) {
            roleSoundImg.sprite = Resources.Load("Images/Btn/btn_swith_off",typeof(Sprite)) as Sprite;
        }

        // The game-music and role-sound toggles only change the stored flag and the sprite;
        // nothing here plays or stops a sound for them.
        gameMusicBtn.onClick.AddListener(() => {
            UtilityFunc.SetBoolValueOfPref("gameMusicOn", !UtilityFunc.BoolValueOfPref("gameMusicOn"));
            bool val = UtilityFunc.BoolValueOfPref("gameMusicOn");
            gameMusicImg.sprite = Resources.Load("Images/Btn/"+ (!val ? "btn_swith_off":"btn_swith_on"),typeof(Sprite)) as Sprite;
        });
        
        bgMusicBtn.onClick.AddListener (() =>
        {
            UtilityFunc.SetBoolValueOfPref("bgMusicOn", !UtilityFunc.BoolValueOfPref("bgMusicOn"));
            bool val = UtilityFunc.BoolValueOfPref("bgMusicOn");
            bgMusicImg.sprite = Resources.Load("Images/Btn/"+ (!val ? "btn_swith_off":"btn_swith_on"),typeof(Sprite)) as Sprite;
            // For example, switching on writes true, reads true back, shows btn_swith_on and calls
            // Play on the shared bgMusic source.
            if (val) {
                FileC.instance.bgMusic.Play();
            }else {
                FileC.instance.bgMusic.Stop();
            }
        });

        roleSoundBtn.onClick.AddListener(() => {
            Debug.Log("A:key int role sound:"+ PlayerPrefs.GetInt("roleSoundOn"));
            UtilityFunc.SetBoolValueOfPref("roleSoundOn", !UtilityFunc.BoolValueOfPref("roleSoundOn"));
            Debug.Log("B:key int role sound:"+ PlayerPrefs.GetInt("roleSoundOn"));
            bool val = UtilityFunc.BoolValueOfPref("roleSoundOn");
            Debug.Log("C:key int role sound:"+ PlayerPrefs.GetInt("roleSoundOn"));
            roleSoundImg.sprite = Resources.Load("Images/Btn/"+ (!val ? "btn_swith_off":"btn_swith_on"),typeof(Sprite)) as Sprite;
            Debug.Log("D:key int role sound:"+ PlayerPrefs.GetInt("roleSoundOn"));
        });

        developBtn.onClick.AddListener (() =>
        {
            // An object named "View" is looked up on each click, so one must exist in the scene;
            // each click adds another instance under it.
            Transform View = GameObject.Find("View").transform;
            GameObject Developer = (GameObject)Resources.Load("Prefabs/Payixiao");
            Instantiate (Developer.transform, View);
        });
        
        rolesBtn.onClick.AddListener (() =>
        {
            GameObject Prefab = (GameObject)Resources.Load("Prefabs/SoundRolesNames");
            Instantiate (Prefab.transform, GameObject.Find("View").transform);
        });
    }
}
