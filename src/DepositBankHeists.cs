using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using GTA;
using GTA.Native;
using GTA.Math;
using System.Windows.Forms;
using System.Media;
using System.Drawing;





namespace DepositBankHeists
{
    public partial class DepositBankHeists : Script

    {
        public DepositBankHeists()
        {
            Tick += onTick;
            Aborted += OnShutdown;

        }



        void OnShutdown(object sender, EventArgs e)
        {

            {
                foreach (Blip i in objblips2)
                {
                    if (Function.Call<bool>(Hash.DOES_BLIP_EXIST, i))
                    {
                        i.Remove();
                    }



                }
                objblips2.Clear();

                foreach (Prop i in permlist)
                {
                    if (Function.Call<bool>(Hash.DOES_ENTITY_EXIST, i))
                    {
                        i.Delete();
                    }



                }
                permlist.Clear();

              


                clearall();








            }












        }
    





        void onTick(object sender, EventArgs e)
        {
            Ped player = Game.Player.Character;
            bool busy = heiststate == 1 || trolleystage != -1 || drillstage != -1 || simpleanim != -1;
            if (mainstate == 0)
            {
                clear();
            }
            if (mainstate == 1)
            {
                // The six banks' front and back doors; a new entry waits 5 s after the last exit.
                for (int i = 0; i < 6 && mainstate == 1 && Game.GameTime - exittime > 5000; i++)
                {
                    backentry = interact(bcks[i], "enter the bank by the back door");
                    if (backentry || interact(frnts[i], "enter the bank"))
                    {
                        fade(false, 1000);
                        Wait(1000);
                        spawnbank(i);
                        iplsloaded = true;
                        player.Position = backentry ? new Vector3(5318.0f, -5187.0f, 83.52f) : new Vector3(5313.0f, -5216.0f, 83.52f);
                        mainstate = 2;
                        fade(true, 1000);
                        if (backentry)
                        {
                            music("HEI4_FIN_SUSPENSE_LOW");
                        }
                    }
                }
                // The escape: far from the bank's doors and with no wanted level, the take is paid.
                if (mainstate == 1 && heistactive && player.Position.DistanceTo(frnt) > 100f && player.Position.DistanceTo(bck) > 100f && Game.Player.WantedLevel == 0)
                {
                    Game.Player.Money += totaltake;
                    GTA.UI.Notify("You got away with $" + totaltake + ".");
                    clearall();
                }
            }
            else if (mainstate == 2)
            {
                int door = -1;
                if (!busy && interact(new Vector3(5313.0f, -5216.0f, 83.52f), "leave the bank"))
                {
                    door = 0;
                }
                if (!busy && interact(new Vector3(5318.0f, -5187.0f, 83.52f), "leave by the back door"))
                {
                    door = 1;
                }
                if (door != -1)
                {
                    exit(door);
                    // A customer's visit leaves nothing behind; a heist keeps the bank's state.
                    if (!heistactive)
                    {
                        clearall();
                    }
                    return;
                }
                if (heistactive)
                {
                    if (cashmenu == null)
                    {
                        cashmenu = new GTA.UIText("", new Point(20, 20), 0.5f);
                    }
                    cashmenu.Caption = "Take: $" + totaltake;
                    cashmenu.Draw();
                }
                // A customer who opens fire starts a loud robbery.
                if (heiststate == -1 && player.IsShooting)
                {
                    alert();
                    cower();
                }
                if (heiststate == 0)
                {
                    // The cameras stand where spawnbank puts their blips; they matter only while the
                    // guard lives and nothing is alerted yet.
                    if (!alerted && guard.IsAlive)
                    {
                        cam1 = camcheck(cam1, cam1b, new Vector3(5315.504f, -5182.486f, 85.6961f));
                        cam2 = camcheck(cam2, cam2b, new Vector3(5292.9546f, -5178.317f, 85.6961f));
                        cam3 = camcheck(cam3, cam3b, new Vector3(5294.45f, -5188.74f, 85.6961f));
                        cam4 = camcheck(cam4, cam4b, new Vector3(5307.91f, -5198.1f, 85.6961f));
                        cam5 = camcheck(cam5, cam5b, new Vector3(5310.253f, -5199.993f, 85.6961f));
                        cam6 = camcheck(cam6, cam6b, new Vector3(5305.8315f, -5205.1924f, 85.6961f));
                        cam7 = camcheck(cam7, cam7b, new Vector3(5306.0835f, -5214.038f, 85.6961f));
                        cam8 = camcheck(cam8, cam8b, new Vector3(5305.9717f, -5208.982f, 85.6961f));
                        cam9 = camcheck(cam9, cam9b, new Vector3(5293.6294f, -5194.654f, 85.6961f));
                        if (camalerted && Game.GameTime - camtime > 10000)
                        {
                            alert();
                            cower();
                        }
                    }
                    foreach (Prop k in new[] { key1, key2 })
                    {
                        if (!busy && Function.Call<bool>(Hash.DOES_ENTITY_EXIST, k) && interact(k.Position, "take the keys"))
                        {
                            k.Delete();
                            haskeys = true;
                        }
                    }
                    g1f = gate(g1, g1f, ref gateshotcount, busy);
                    g2f = gate(g2, g2f, ref gateshotcount2, busy);
                    g3f = gate(g3, g3f, ref gateshotcount3, busy);
                    if (!busy && vlspawned && !lootingdisabled)
                    {
                        if (!v1l && interact(vlp1.Position, "loot the trolley"))
                        {
                            createtrollylootingscene(vlp1, vl1b, vaultcontstring2, 0);
                        }
                        else if (!v2l && interact(vlp2.Position, "loot the trolley"))
                        {
                            createtrollylootingscene(vlp2, vl2b, vaultcontstring3, 1);
                        }
                    }
                    if (!busy && !lootingdisabled)
                    {
                        if (!sidelooted && interact(sideloot.Position, "take the stack"))
                        {
                            tablegrab(sideloot, 1, sidemodel);
                        }
                        else if (!b1l && interact(blp1.Position, "take the stack"))
                        {
                            tablegrab(blp1, 2, bmodel);
                        }
                        else if (!b2l && interact(blp2.Position, "take the stack"))
                        {
                            tablegrab(blp2, 3, bmodel);
                        }
                    }
                    if (!busy && !depo1done && interact(depositboxprop.Position, "drill a deposit box"))
                    {
                        createdepositscene(depositboxprop, depoblip, "pattern_02", dindexlist.IndexOf(0));
                    }
                    if (!busy && !vdoorop && interact(termp.Position, "hack the vault terminal"))
                    {
                        resethack();
                        hackselect = -1;
                        heiststate = 1;
                    }
                }
                if (heiststate == 1)
                {
                    hack();
                }
                if (lootcam)
                {
                    trolleystep();
                }
                if (drillstage != -1)
                {
                    drillstep();
                }
                if (simpleanim != -1)
                {
                    simplestep();
                }
            }
        }

        int _cis = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 2);





















        bool dharman = true;
        bool alreadydoe = false;



        bool fucker = true;

        int taai2 = -1;
        bool bruhallow = true;
        bool afetblaahahaha = true;
        bool depo1done = false;
        bool oncetroll = true;





        bool lootingdisabled = false;
        int returnint = 0;
        bool daw = false;

        bool key3agg = false;



        int drillseconds;




        bool isspeaking = false;
        int returntrollint = 0;

        bool da;

        bool pridebool = false;

        int helpttext = -1;

        bool gashurt = false;


        List<int> lindexlist = new List<int>();
        List<int> lindexphaselist2 = new List<int>();

        List<int> lindexphaselist = new List<int>();
        int hackeight = 5;
        int hackseven = 7;
        int hacksix = 6;


        int hackfive = 3;
        int mouthtimer;
        int hackfour = 2;

        int hackthree = 0;



        bool delc = false;

        int hacktwo = 4;







        Color cayogreen = Color.LawnGreen;
        int hackone = 1;


        bool cam1;
        bool cam2;
        bool cam3;
        bool cam4;
        bool cam5;
        bool cam6;
        bool cam7;
        int tem3;



        int whib;
        float spriteXselect = 0.326f;


        bool haskeys;


        Prop key1;
        Prop key2;





        List<int> dindexlist = new List<int>();

        float spriteYselect = 0.358f;
        bool cashtrollyanimt2active = true;
        bool lootcam = false;

        SoundPlayer soundPlayer;

        int cashanimttrolly2index = -1;
        string vmodel2;
        string vmodel;
        bool backingasstr1 = false;
        string cayos1 = "fingerprint_hacking_minigame_fingerprints_01_slice_02";

        string cayos2 = "fingerprint_hacking_minigame_fingerprints_01_slice_05";
        string cayos3 = "fingerprint_hacking_minigame_fingerprints_01_slice_01";
        int drillstage = -1;

        string cayos4 = "fingerprint_hacking_minigame_fingerprints_01_slice_03";
        string cayos5 = "fingerprint_hacking_minigame_fingerprints_01_slice_04";
        string cayos6 = "fingerprint_hacking_minigame_fingerprints_01_slice_07";
        bool discams = true;

        string cayos7 = "fingerprint_hacking_minigame_fingerprints_01_slice_08";
        bool cockactive = false;
        string cayos8 = "fingerprint_hacking_minigame_fingerprints_01_slice_06";
        int lindexnumber;

        Ped guard;

        float outhed1;
        float outhed2;


        int savedheiststage;

        int trolleystage = -1;
        int preloadcashtrollyp2;
        GTA.Math.Vector3 loottpos;
        string vaultcontstring;
        bool twostageanim = false;

        int camtime;
        int saindex;
        Prop paep;
        Ped c1;



        Ped c2;
        Ped c3;
        Ped c4;
        int totaltimechecker;
        Prop vaultt1prop;

        int istime;
        GTA.Math.Vector3 sapos;
        int saindex2;

        bool cleartasks;

        bool cam9;
        bool usped = false;
        Blip cam9b;

        Blip cam8b;
        GTA.Math.Vector3 sarot;

        int simpleanim = -1;
        string animindexi;
        string panimi;
        string proanimi;
        string proanimi2;

        Prop temprop;
        bool delsimpphone;

        float rotterm;
        int millinttake;
        string colorcash;
        bool pae = false;
        int totalchecker;


        Ped sped;


        Prop lapt;
        bool use2 = false;
        string panimi2;
        int playergrabcashREALtrollyt1;


        bool dualanim = true;


        float tablerangefloat2 = 0.45f;
        int lindexphasenum;

        string cashorgoldanimtable22;
        int gateshotcount2;


        bool firstanimationforcayodone = false;

        int gateshotcount3;


        bool twopr = false;
        float bagrangefloat2 = 0.4f;

        int playergrabcashtrollyt2;
        int cashanimt1int;

        bool cashnuts = false;


        Prop handcashprop;

        Prop keycardpanelprop;
        GTA.Math.Vector3 upperpanel;


        bool key1agg = false;

        int playergrabcasht1;
        string cashorgoldanimtable21;


        Blip crateb;




        int pr2;
        Prop laptopprop;
        Prop depositboxprop;


        Blip cashtable1blip2;


        int takeint;
        bool trolleylooting1active = true;

        int take100int;

        GTA.UIText testText;





        bool animover;

        bool backingass2 = false;
        int saindex3;

        Ped tellerped;

                                        int deleteswitch = -1;



        string textlooting;

        Prop bagprop;
        int demoncoren;



        int lastpropindex;



        bool speakthatshit = false;
        bool drillingboxesactive = true;


        int cashanimt1index2 = -1;



        int displaytextcashindex = -1;






        bool case20ofdisplay;



        GTA.UIText cashmenu;
        int removestufftimer;



        GTA.Native.WeaponHash gun;

        Prop cashprop2;




        int playerentercasht1;

        int totaltake;
        int lootcollected;
        Blip termb;

        List<GTA.Prop> permlist = new List<GTA.Prop>();








        Prop sideloot;

        Prop blp1;
        Prop blp2;

        Prop vlp1;
        Prop vlp2;


        List<Ped> coppeds = new List<Ped>();







        int playerexitcasht1;



        List<GTA.Prop> proplist = new List<GTA.Prop>();
        List<GTA.Prop> proplist2 = new List<GTA.Prop>();


        List<Prop> attatchlist = new List<Prop>();

        List<Blip> objblips = new List<Blip>();
        List<Blip> objblips2 = new List<Blip>();
        List<GTA.Ped> pedlist = new List<GTA.Ped>();


        Prop cashprop1;

        int coptimer;
        bool vdoorop;
        string cmod;

        bool nextnocollision = false;








        Vehicle tveh;

        Ped tped;
        List<GTA.Vehicle> vehlist = new List<GTA.Vehicle>();
        Prop temproprdr;



        List<Ped> hostagepeds = new List<Ped>();
        bool isnz;

        List<GTA.Vehicle> vehlist2 = new List<GTA.Vehicle>();



        Vehicle tveh2;




        bool deco = false;
        bool copsin = false;
        int mainstate = 0;

        int ccsai = -1;

        int cashtablelooting1index2 = -1;
        int heiststate = -1;
        bool deb = false;
        int bdai = -1;




        List<Ped> interiorpeds = new List<Ped>();



        bool alerted = false;


        int gateshotcount = 0;





        bool initb = false;
        bool heistactive = false;
        int heiststage = -1;
        bool opd = false;



        bool sidelooted = false;
        bool bhacked = false;
        int nwoti = 0;
        bool gerome;
        Prop drillmodelprop;
        int avicci;



        string vaultcontstring2;
        string vaultcontstring3;



        Blip cam1b;
        Blip cam2b;
        Blip cam3b;
        Blip cam4b;


        Blip cam5b;
        Blip cam6b;
        Blip cam7b;


        int randomcashammount;



        Ped allahd2;


        Prop termp;


        bool camalerted;
        string drillpatern;
        int randreward;
        bool onlyonced;



        Prop lootbagprop;



        bool onwdri;
        int allahsidc;
        int adsafsdfs;
        bool inc;
        IniFile MyIni = new IniFile("scripts\\DepositBankHeists.ini");
        Blip depoblip;
        Prop handcashpropasd;
        int animationindexint;
        int grindsoundint;
        Prop drillproploq;

        bool timeranimationactive2;
        int drilltimer;
        int drillingintthings;
        string ttype2;
        string ttype3;
        Blip vaultt1blip;
        int playerentercashtrollyp2;
        float cashspeedfloat;
        int dindexphasenum;
        int drillscene;

        Blip objblip;
        Blip cokeb;
        Blip cashb;
        bool enw;
        int wept;
        bool cam8;
        string pedmodel;
        Prop coke;
        Prop cash;
        Prop crate;
        bool upstolen;
        Blip termoutb;
        Prop g1;
        Prop g2;
        Prop g3;
        bool g1f;
        bool g2f;
        bool g3f;
        bool vlooted;
        bool b1l;
        bool b2l;
        string sidemodel;
        int wnt;
        int loc;
        GTA.Math.Vector3 frnt;
        GTA.Math.Vector3 bck;
        int timepeds;
        bool backentry;
        bool iplsloaded;
        Prop rootprop;
        Prop vdoor;
        bool v1l;
        bool v2l;
        Blip sideb;
        Blip vl1b;
        Blip vl2b;
        Blip bl1b;
        Blip bl2b;
        bool vlspawned;
        string bmodel;
        int playergrabcashREALtrollyt2;
        int playerexittrollycasht2;
        string grabbers;
        bool cowering;
        bool tellopening;
        int exittime;
        Vehicle pchop;
        int ntime;
        int hackselect = -1;
        GTA.Math.Vector3[] frnts = { new GTA.Math.Vector3(-405.39f, 6150.61f, 31.68f), new GTA.Math.Vector3(-1570.72f, -481.76f, 35.82f), new GTA.Math.Vector3(386.84f, -988.51f, 29.42f), new GTA.Math.Vector3(393.44f, -782.41f, 29.29f), new GTA.Math.Vector3(882.12f, -2257.8f, 32.46f), new GTA.Math.Vector3(1683.04f, 4855.31f, 42.06f) };
        GTA.Math.Vector3[] bcks = { new GTA.Math.Vector3(-428.19f, 6162.12f, 31.68f), new GTA.Math.Vector3(-1557.77f, -470.13f, 35.82f), new GTA.Math.Vector3(350.32f, -995.1f, 29.42f), new GTA.Math.Vector3(370.21f, -771.76f, 29.28f), new GTA.Math.Vector3(860.1f, -2273.51f, 30.55f), new GTA.Math.Vector3(1701.61f, 4856.76f, 42.03f) };
    }
}
