/*
 * Loading screen that fills its two texts in English or Chinese when Init is called and exposes
 * ChangeSlider to move its progress bar.
 */
using UnityEngine;
using UnityEngine.UI;

class Ui_GameInit : AUIBase
{
    [SerializeField]
    Slider slider;

    Text loadTitle;

    Text loadText;

    void Awake()
    {
        // Replaces any serialized slider with the first Slider found among the children, inactive
        // ones included.
        slider = GetComponentInChildren<Slider>(true);
        loadTitle = transform.Find("LoadImage/LoadTitle").GetComponent<Text>();
        loadText = transform.Find("LoadImage/LoadText").GetComponent<Text>();
    }

    private void Start(){
        // Start builds one instance of each of these classes and keeps none of the references.
        ADM adm = new ADM();
        BDS bds = new BDS();
        CSG csg = new CSG();
        DBL dbl = new DBL();
        EXL exl = new EXL();
        FGO fgo = new FGO();
        GOG gog = new GOG();
        HFL hfl = new HFL();
        IBM ibm = new IBM();
        JBT jbt = new JBT();
        KIT kit = new KIT();
        LOL lol = new LOL();
        MO mo = new MO();
        NB nb = new NB();
        OBD obd = new OBD();
        PDG pdg = new PDG();
        QSP qsp = new QSP();
        RPG rpg = new RPG();
        SML sml = new SML();
        UBL ubl = new UBL();
    }

    public void Init()
    {
        InternationalizationFit();
    }

    public void ChangeSlider(float value)
    {
        // The Slider clamps the value to its own minimum and maximum.
        slider.value = value;
    }

    private void InternationalizationFit()
    {
        if (!AndroidSDK.Instance.IsTranslate())
        {
            loadTitle.text = "Walkthrough";
            loadText.text = "Swallowing all the things you see";
        }
        else
        {
            loadTitle.text = "游戏攻略";
            loadText.text = "吞掉看到的所有东西";
        }


    }
}
