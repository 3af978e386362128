/*
 * Sets up and tears down the stages of a bank robbery from shared class fields. Helper methods
 * spawn police, vault trolleys and their map blips, and set up state that the rest of the class
 * acts on. exit fades the player out of the bank, unloads the North Yankton map and its props, and
 * after an alarm gives four stars and places a locked police car with two armed cops at the bank.
 * The drilling and trolley setup methods only copy their target into fields and raise a flag, and
 * clearall deletes everything tracked and resets the counters.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows.Forms;

namespace DepositBankHeists
{ 
    public partial class DepositBankHeists : Script
    {
        /// <summary>
        /// Makes the ped held in tped stand its ground: flee attributes are cleared, combat
        /// attribute 17 is set, and blocking non-temporary events stops it reacting to world events
        /// on its own. It acts on whatever tped holds at the time, so call it right after the spawn
        /// that set tped.
        /// </summary>
        private void blockflee()
        {
            Function.Call(Hash.SET_PED_FLEE_ATTRIBUTES, tped, 0, 0);
            Function.Call(Hash.SET_PED_COMBAT_ATTRIBUTES, tped, 17, 1);
            Function.Call(Hash.SET_BLOCKING_OF_NON_TEMPORARY_EVENTS, tped, true);

        }
        /// <summary>
        /// Spawns a prop of the model at pos with rotation rot, frozen and with collision as the
        /// flags say, adds it to list and leaves it in temproprdr. A model that is not in the game
        /// spawns nothing and leaves temproprdr as it was.
        /// </summary>
        private void spawnproptolistrdr(string model, Vector3 pos, Vector3 rot, bool frozen, bool collision, List<Prop> list, int x)
        {
            Model pmodel = new Model(model);
            pmodel.Request(10000);
            if (pmodel.IsValid && pmodel.IsInCdImage)
            {
                while (!pmodel.IsLoaded)
                    Wait(50);
                Prop prop = World.CreateProp(pmodel, pos, rot, false, false);
                prop.FreezePosition = frozen;
                prop.HasCollision = collision;
                list.Add(prop);
                temproprdr = prop;
            }
        }
        /// <summary>
        /// Spawns a frozen prop attached to root at offset and rotation rot; it goes into proplist
        /// like the other props of the bank.
        /// </summary>
        private void spawnattatchedprop(string model, Vector3 offset, Vector3 rot, Prop root)
        {
            spawnproptolistrdr(model, root.Position, rot, true, true, proplist, 0);
            temproprdr.AttachTo(root, 0, offset, rot);
        }
        /// <summary>
        /// Spawns a ped into pedlist, and into hostagepeds when hostage; armed gives it the weapon
        /// and cop makes it a cop. The ped is left in tped.
        /// </summary>
        private void spawnpedtolist(string model, Vector3 pos, float heading, bool hostage, bool armed, WeaponHash weapon, bool cop)
        {
            Model pmodel = new Model(model);
            pmodel.Request(10000);
            tped = World.CreatePed(pmodel, pos, heading);
            pedlist.Add(tped);
            if (hostage)
            {
                hostagepeds.Add(tped);
            }
            if (armed)
            {
                tped.Weapons.Give(weapon, 999, true, true);
            }
            if (cop)
            {
                Function.Call(Hash.SET_PED_AS_COP, tped, true);
            }
        }
        /// <summary>
        /// Creates a map blip with the given settings, adds it to list and leaves it in objblip.
        /// </summary>
        private void spawnblip(Vector3 pos, string name, int sprite, BlipColor color, bool shortrange, bool route, bool x, List<Blip> list)
        {
            objblip = World.CreateBlip(pos);
            objblip.Sprite = (BlipSprite)sprite;
            objblip.Color = color;
            objblip.Name = name;
            objblip.IsShortRange = shortrange;
            objblip.ShowRoute = route;
            list.Add(objblip);
        }
        /// <summary>
        /// Spawns a vehicle at pos with rotation rot and the lock status, and leaves it in tveh.
        /// </summary>
        private void spawnvehicle2(string model, Vector3 pos, Vector3 rot, VehicleLockStatus lockstatus)
        {
            Model vm = new Model(model);
            vm.Request(10000);
            tveh = World.CreateVehicle(vm, pos, rot.Z);
            tveh.Rotation = rot;
            tveh.LockStatus = lockstatus;
        }
        /// <summary>
        /// True when the player, within 1.5 m of pos, presses the context key; the help text tells
        /// what the key does there.
        /// </summary>
        private bool interact(Vector3 pos, string what)
        {
            if (Game.Player.Character.Position.DistanceTo(pos) > 1.5f)
            {
                return false;
            }
            GTA.UI.ShowHelpMessage("Press ~INPUT_CONTEXT~ to " + what + ".", 1);
            return Game.IsControlJustPressed(2, GTA.Control.Context);
        }
        /// <summary>
        /// One security camera at pos while active: a bullet within 1 m destroys it (its blip, if
        /// any, is removed), and the player within 4 m of it starts the CCTV delay. Returns whether
        /// the camera is still active.
        /// </summary>
        private bool camcheck(bool active, Blip b, Vector3 pos)
        {
            if (active && Function.Call<bool>(Hash.HAS_BULLET_IMPACTED_IN_AREA, pos.X, pos.Y, pos.Z, 1f, true, true))
            {
                if (b != null)
                {
                    b.Remove();
                }
                return false;
            }
            if (active && !camalerted && Game.Player.Character.Position.DistanceTo(pos) < 4f)
            {
                camalert();
            }
            return active;
        }
        /// <summary>
        /// One gate while locked: each bullet within 1 m counts in shots, and three of them, or the
        /// keys turned in it, unlock it (the gate is unfrozen). Returns whether it is still locked.
        /// </summary>
        private bool gate(Prop g, bool locked, ref int shots, bool busy)
        {
            if (!locked)
            {
                return false;
            }
            if (Function.Call<bool>(Hash.HAS_BULLET_IMPACTED_IN_AREA, g.Position.X, g.Position.Y, g.Position.Z, 1f, true, true))
            {
                shots++;
            }
            bool key = haskeys && !busy && interact(g.Position, "unlock the gate");
            if (key)
            {
                Function.Call(Hash.TASK_PLAY_ANIM, Game.Player.Character, "anim@scripted@heist@ig13_jailor_key_turn@male@", "action", 8f, -8f, -1, 0, 0f, false, false, false);
            }
            if (shots < 3 && !key)
            {
                return true;
            }
            g.FreezePosition = false;
            return false;
        }
        /// <summary>
        /// One frame of the fingerprint puzzle. Slot k (0 to 7; two columns, four rows) holds piece
        /// k of hackone..hackeight and shows sprite k of cayos1..cayos8. The frontend arrows move
        /// the cursor, FrontendAccept picks a slot and a second FrontendAccept swaps the pieces and
        /// sprites of the two slots (hackselect holds the first), and FrontendCancel leaves. When
        /// every slot holds its own piece the vault door opens and the trolleys are spawned.
        /// </summary>
        private void hack()
        {
            int[] pieces = { hackone, hacktwo, hackthree, hackfour, hackfive, hacksix, hackseven, hackeight };
            string[] sprites = { cayos1, cayos2, cayos3, cayos4, cayos5, cayos6, cayos7, cayos8 };
            int col = (int)Math.Round((spriteXselect - 0.326f) / 0.1f);
            int row = (int)Math.Round((spriteYselect - 0.358f) / 0.1f);
            if (Game.IsControlJustPressed(2, GTA.Control.FrontendLeft) && col > 0) col--;
            if (Game.IsControlJustPressed(2, GTA.Control.FrontendRight) && col < 1) col++;
            if (Game.IsControlJustPressed(2, GTA.Control.FrontendUp) && row > 0) row--;
            if (Game.IsControlJustPressed(2, GTA.Control.FrontendDown) && row < 3) row++;
            spriteXselect = 0.326f + 0.1f * col;
            spriteYselect = 0.358f + 0.1f * row;
            if (Game.IsControlJustPressed(2, GTA.Control.FrontendAccept))
            {
                int slot = row * 2 + col;
                if (hackselect == -1)
                {
                    hackselect = slot;
                }
                else
                {
                    int piece = pieces[slot];
                    pieces[slot] = pieces[hackselect];
                    pieces[hackselect] = piece;
                    string sprite = sprites[slot];
                    sprites[slot] = sprites[hackselect];
                    sprites[hackselect] = sprite;
                    hackselect = -1;
                    hackone = pieces[0];
                    hacktwo = pieces[1];
                    hackthree = pieces[2];
                    hackfour = pieces[3];
                    hackfive = pieces[4];
                    hacksix = pieces[5];
                    hackseven = pieces[6];
                    hackeight = pieces[7];
                    cayos1 = sprites[0];
                    cayos2 = sprites[1];
                    cayos3 = sprites[2];
                    cayos4 = sprites[3];
                    cayos5 = sprites[4];
                    cayos6 = sprites[5];
                    cayos7 = sprites[6];
                    cayos8 = sprites[7];
                }
            }
            bool solved = true;
            for (int k = 0; k < 8; k++)
            {
                Function.Call(Hash.DRAW_SPRITE, "mphackinggame", sprites[k], 0.326f + 0.1f * (k % 2), 0.358f + 0.1f * (k / 2), 0.1f, 0.1f, 0f, 255, 255, 255, 255);
                solved = solved && pieces[k] == k;
            }
            Function.Call(Hash.DRAW_RECT, spriteXselect, spriteYselect, 0.1f, 0.1f, (int)cayogreen.R, (int)cayogreen.G, (int)cayogreen.B, 120);
            if (Game.IsControlJustPressed(2, GTA.Control.FrontendCancel))
            {
                heiststate = 0;
            }
            else if (solved)
            {
                bhacked = true;
                vdoorop = true;
                termb.Remove();
                vdoor.Rotation = new Vector3(0f, 0f, 118.7139f);
                spawnvault();
                heiststate = 0;
            }
        }
        /// <summary>
        /// Starts a synchronized scene at pos and rot in which the player plays anim of dict, and
        /// prop, when given, plays propanim; returns the scene id.
        /// </summary>
        private int playscene(Vector3 pos, Vector3 rot, string dict, string anim, Prop prop, string propanim)
        {
            int scene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, pos.X, pos.Y, pos.Z, rot.X, rot.Y, rot.Z, 2);
            Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, scene, dict, anim, 4f, -4f, 1, 0, 1000f, 0);
            if (prop != null)
            {
                Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, prop, scene, propanim, dict, 1000f, -1000f, 0, 1000f);
            }
            return scene;
        }
        /// <summary>
        /// Adds a random amount from min up to max to the take and tells the player.
        /// </summary>
        private void addloot(string what, int min, int max)
        {
            randreward = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, min, max);
            totaltake += randreward;
            GTA.UI.Notify(what + " +$" + randreward);
        }
        /// <summary>
        /// The trolley steps that createtrollylootingscene starts: trolleystage 20 starts the grab,
        /// 21 waits for it to end, then adds the trolley's loot, marks it looted and removes its blip.
        /// </summary>
        private void trolleystep()
        {
            if (trolleystage == 20)
            {
                playergrabcashREALtrollyt1 = playscene(loottpos, vaultt1prop.Rotation, "anim@heists@ornate_bank@grab_cash", "grab", null, null);
                trolleystage = 21;
            }
            else if (trolleystage == 21 && Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, playergrabcashREALtrollyt1) >= 1f)
            {
                if (vaultcontstring == "Cash")
                {
                    addloot("Cash", 100000, 150000);
                }
                if (vaultcontstring == "Gold")
                {
                    addloot("Gold", 150000, 200000);
                }
                if (vaultcontstring == "Diamonds")
                {
                    addloot("Diamonds", 200000, 250000);
                }
                if (lindexnumber == 0)
                {
                    v1l = true;
                }
                else
                {
                    v2l = true;
                }
                vaultt1blip.Remove();
                lootcam = false;
                trolleystage = -1;
            }
        }
        /// <summary>
        /// The drill steps that createdepositscene starts: drillstage 10 starts the drill on box
        /// dindexphasenum, 11 counts drillseconds down one per second of game time, and 12 opens the
        /// box: its loot is added, and with all four drilled depo1done is set.
        /// </summary>
        private void drillstep()
        {
            if (drillstage == 10)
            {
                string dict = "anim_heist@hs3f@ig10_lockbox_drill@" + drillpatern + "@lockbox_0" + (dindexphasenum + 1) + "@male@";
                drillscene = playscene(depositboxprop.Position, depositboxprop.Rotation, dict, "action", null, null);
                if (onlyonced)
                {
                    Function.Call(Hash.PLAY_STREAM_FROM_PED, Game.Player.Character);
                    onlyonced = false;
                }
                drilltimer = Game.GameTime;
                drillstage = 11;
            }
            else if (drillstage == 11 && Game.GameTime - drilltimer >= 1000)
            {
                drillseconds--;
                drilltimer += 1000;
                if (drillseconds <= 0)
                {
                    drillstage = 12;
                }
            }
            else if (drillstage == 12)
            {
                dindexlist[dindexphasenum] = 1;
                addloot("Deposit box", 5000, 15000);
                lootingdisabled = false;
                drillstage = -1;
                depo1done = !dindexlist.Contains(0);
            }
        }
        /// <summary>
        /// Starts the two-stage table grab of a cash or gold stack; animationindexint names the
        /// stack (1 side, 2 and 3 back) for simplestep.
        /// </summary>
        private void tablegrab(Prop stack, int index, string model)
        {
            string kind = model == "h4_prop_h4_cash_stack_01a" ? "cash" : "gold";
            temprop = stack;
            animationindexint = index;
            simpleanimation(stack.Position, stack.Rotation, "anim@scripted@heist@ig1_table_grab@" + kind + "@male@", "grab", "grab_" + kind, model, true, "exit_" + kind, "exit");
        }
        /// <summary>
        /// The simpleanim steps: 0 starts the scene, 1 waits for it to end and starts the second
        /// stage when there is one (2 waits for that), then the stack that animationindexint names
        /// is taken.
        /// </summary>
        private void simplestep()
        {
            if (simpleanim == 0)
            {
                saindex = playscene(sapos, sarot, animindexi, panimi, temprop, proanimi);
                simpleanim = 1;
            }
            else if (Function.Call<float>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, simpleanim == 1 ? saindex : saindex2) >= 1f)
            {
                if (simpleanim == 1 && twostageanim)
                {
                    saindex2 = playscene(sapos, sarot, animindexi, panimi2, temprop, proanimi2);
                    simpleanim = 2;
                    return;
                }
                animover = true;
                simpleanim = -1;
                if (animationindexint == 1)
                {
                    sidelooted = true;
                    takestack(sideloot, sideb, sidemodel);
                }
                if (animationindexint == 2)
                {
                    b1l = true;
                    takestack(blp1, bl1b, bmodel);
                }
                if (animationindexint == 3)
                {
                    b2l = true;
                    takestack(blp2, bl2b, bmodel);
                }
            }
        }
        /// <summary>
        /// Removes a taken stack and its blip and adds its cash or gold to the take.
        /// </summary>
        private void takestack(Prop stack, Blip b, string model)
        {
            stack.Delete();
            b.Remove();
            if (model == "h4_prop_h4_cash_stack_01a")
            {
                addloot("Cash", 20000, 30000);
            }
            else
            {
                addloot("Gold", 30000, 40000);
            }
        }
        /// <summary>
        /// Picks a ped model name into pedmodel for a later spawn to read; the teller branch always
        /// yields the business model, the other draws a customer model from a random index. A value
        /// matching no case leaves pedmodel as it was.
        /// </summary>
        private void randomizemodeltype(bool teller)
        {
            if (teller)
            {
                switch (Function.Call<Int32>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 3))
                {
                    case 0:
                        pedmodel = "a_m_y_business_02";
                        break;
                    case 1:
                        pedmodel = "a_m_y_business_02";
                        break;
                    case 2:
                        pedmodel = "a_m_y_business_02";
                        break;
                    case 3:
                        pedmodel = "a_m_y_business_02";
                        break;
                }

            }

            else
            {
                // Example: a roll of 4 puts "a_m_m_indian_01" in pedmodel.
                switch (Function.Call<Int32>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 9))
                {
                    case 0:
                        pedmodel = "a_f_y_vinewood_01";
                        break;
                    case 1:
                        pedmodel = "a_f_y_vinewood_03";
                        break;
                    case 2:
                        pedmodel = "a_m_m_soucent_02";
                        break;
                    case 3:
                        pedmodel = "a_f_y_vinewood_04";
                        break;
                    case 4:
                        pedmodel = "a_m_m_indian_01";
                        break;
                    case 5:
                        pedmodel = "a_m_m_bevhills_01";
                        break;
                    case 6:
                        pedmodel = "a_m_m_bevhills_02";
                        break;
                    case 7:
                        pedmodel = "a_m_m_eastsa_02";
                        break;
                    case 8:
                        pedmodel = "a_m_y_genstreet_01";
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Sets up looting for one trolley: the prop, its blip, its content type ("Cash", "Gold" or
        /// "Diamonds" as spawnvault names them) and the index are copied into shared fields, and
        /// trolleylooting1active is raised. Nothing is animated here; lootcam is turned on and
        /// trolleystage starts at 20 for the code that reads these fields.
        /// </summary>
        private void createtrollylootingscene(Prop loot, Blip blip, String type, int indexnumber)
        {
            loottpos = loot.Position;
            lindexnumber = indexnumber;
            backingass2 = false;
            lootcam = true;
            vaultcontstring = type;
            vaultt1prop = loot;
            vaultt1blip = blip;
            lindexphasenum = indexnumber;
            trolleylooting1active = true;
            trolleystage = 20;
        }
        /// <summary>
        /// Moves the player out of the bank: door 0 places them at frnt facing outhed1, door 1 at bck
        /// facing outhed2, and any other value leaves the position unchanged. The screen fades out
        /// before the move and back in after cleanup, so the teleport and map swap happen unseen.
        /// The Wait calls block the calling script for at least 2 s.
        /// </summary>
        private void exit(int door)
        {
            fade(false, 1000);
            // Waiting the full fade length makes sure the screen is black before the player is
            // moved.
            Wait(1000);
            wnt = -1;
            if (door == 0)
            {
                GTA.Game.Player.Character.Position = frnt;
                GTA.Game.Player.Character.Heading = outhed1;

            }
            if (door == 1)
            {
                GTA.Game.Player.Character.Position = bck;
                GTA.Game.Player.Character.Heading = outhed2;

            }
            // During a heist the current stage in heiststage is saved to savedheiststage before
            // heiststage is reset to -1, so the value survives the exit; outside a heist only
            // heiststate is reset.
            if (heistactive)
            {
                savedheiststage = heiststage;
                heiststage = -1;
            }
            else
            {
                heiststate = -1;
            }
            deleteswitch = -1;
            Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
            // iplsloaded marks that the North Yankton map pieces are loaded; each is removed by name,
            // and the map flag is turned off further down.
            if (iplsloaded)
            {
                Function.Call(Hash.REMOVE_IPL, "plg_01");
                Function.Call(Hash.REMOVE_IPL, "prologue01");
                Function.Call(Hash.REMOVE_IPL, "prologue01_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue01c");
                Function.Call(Hash.REMOVE_IPL, "prologue01c_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue01d");
                Function.Call(Hash.REMOVE_IPL, "prologue01d_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue01f");
                Function.Call(Hash.REMOVE_IPL, "prologue01f_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue01g");
                Function.Call(Hash.REMOVE_IPL, "prologue01h");
                Function.Call(Hash.REMOVE_IPL, "prologue01h_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue01i");
                Function.Call(Hash.REMOVE_IPL, "prologue01i_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue01j");
                Function.Call(Hash.REMOVE_IPL, "prologue01j_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue01k");
                Function.Call(Hash.REMOVE_IPL, "prologue01k_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue01z");
                Function.Call(Hash.REMOVE_IPL, "prologue01z_lod");
                Function.Call(Hash.REMOVE_IPL, "plg_02");
                Function.Call(Hash.REMOVE_IPL, "prologue02");
                Function.Call(Hash.REMOVE_IPL, "prologue02_lod");
                Function.Call(Hash.REMOVE_IPL, "plg_03");
                Function.Call(Hash.REMOVE_IPL, "prologue03");
                Function.Call(Hash.REMOVE_IPL, "prologue03_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue03b");
                Function.Call(Hash.REMOVE_IPL, "prologue03b_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue03_grv_dug");
                Function.Call(Hash.REMOVE_IPL, "prologue03_grv_dug_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue03b");
                Function.Call(Hash.REMOVE_IPL, "prologue0_grv_torch");
                Function.Call(Hash.REMOVE_IPL, "plg_04");
                Function.Call(Hash.REMOVE_IPL, "prologue04");
                Function.Call(Hash.REMOVE_IPL, "prologue04_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue04b");
                Function.Call(Hash.REMOVE_IPL, "prologue04b_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue04_cover");
                Function.Call(Hash.REMOVE_IPL, "des_potree_end");
                Function.Call(Hash.REMOVE_IPL, "des_potree_start");
                Function.Call(Hash.REMOVE_IPL, "des_potree_start_lod");
                Function.Call(Hash.REMOVE_IPL, "plg_05");
                Function.Call(Hash.REMOVE_IPL, "prologue05");
                Function.Call(Hash.REMOVE_IPL, "prologue05_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue05b");
                Function.Call(Hash.REMOVE_IPL, "prologue05b_lod");
                Function.Call(Hash.REMOVE_IPL, "plg_06");
                Function.Call(Hash.REMOVE_IPL, "prologue06");
                Function.Call(Hash.REMOVE_IPL, "prologue06_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue06b");
                Function.Call(Hash.REMOVE_IPL, "prologue06b_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue06_int");
                Function.Call(Hash.REMOVE_IPL, "prologue06_int_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue06_pannel");
                Function.Call(Hash.REMOVE_IPL, "prologue06_pannel_lod");
                Function.Call(Hash.REMOVE_IPL, "prologue_m2_door");
                Function.Call(Hash.REMOVE_IPL, "prologue_m2_door_lod");
                Function.Call(Hash.REMOVE_IPL, "plg_occl_00");
                Function.Call(Hash.REMOVE_IPL, "prologue_occl");
                Function.Call(Hash.REMOVE_IPL, "plg_rd");
                Function.Call(Hash.REMOVE_IPL, "prologuerd");
                Function.Call(Hash.REMOVE_IPL, "prologuerdb");
                Function.Call(Hash.REMOVE_IPL, "prologuerd_lod");
            }
            // Only props that still exist are deleted; the list is then emptied so a later cleanup
            // does not walk stale handles.
            foreach (Prop p in proplist)
            {
                if (Function.Call<Boolean>(Hash.DOES_ENTITY_EXIST, p))
                {
                    p.Delete();
                }
            }
            proplist.Clear();
            Function.Call(Hash._SET_NORTH_YANKTON_MAP, false);
            Wait(1000);
            fade(true, 1000);
            // exittime stamps the game time at the moment the player is back outside.
            exittime = Game.GameTime;
           
            mainstate = 1;
            // After an alarm the player leaves with police waiting: music starts, and the wanted
            // level is set to 0 and then to 4 after 20 ms, so it ends at four stars whatever level
            // was held inside.
            if (alerted)
            {
                Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GR_SELL_HILL_CLIMB_DELIVER_2");
                GTA.Game.Player.WantedLevel = 0;
                Wait(20);
                GTA.Game.Player.WantedLevel = 4;
                // A tveh within 10 units of one of the five bank-front points is deleted so it can
                // be replaced below. A tveh elsewhere is kept, and then no new car is spawned,
                // because the spawn block runs only when tveh does not exist.
                if (Function.Call<Boolean>(Hash.DOES_ENTITY_EXIST, tveh))
                {

                    if (tveh.Position.DistanceTo(new GTA.Math.Vector3(-411.73f, 6111.49f, 31.41f)) < 10)
                    {
                        tveh.Delete();
                    }
                    if (tveh.Position.DistanceTo(new GTA.Math.Vector3(-1544.69f, -489.08f, 35.61f)) < 10)
                    {
                        tveh.Delete();
                    }
                    if (tveh.Position.DistanceTo(new GTA.Math.Vector3(401.19f, -794.63f, 29.14f)) < 10)
                    {
                        tveh.Delete();
                    }
                    if (tveh.Position.DistanceTo(new GTA.Math.Vector3(902.02f, -2242.06f, 30.35f)) < 10)
                    {
                        tveh.Delete();
                    }
                    if (tveh.Position.DistanceTo(new GTA.Math.Vector3(1665.62f, 4834.24f, 41.99f)) < 10)
                    {
                        tveh.Delete();
                    }

                }
                if (!Function.Call<Boolean>(Hash.DOES_ENTITY_EXIST, tveh))
                {
                    // whib picks the spot and heading for the locked police2 car; the heading is
                    // set on tveh right after each spawn, so the new car is expected there.
                    // Example: whib 4 puts the car at (902.02, -2242.06, 30.35) facing 84.25.
                    if (whib == 0)
                    {
                        spawnvehicle2("police2", new GTA.Math.Vector3(-411.73f, 6111.49f, 31.41f), new GTA.Math.Vector3(0, 0, 0), VehicleLockStatus.Locked);
                        tveh.Heading = 312.49f;
                    }
                    if (whib == 1)
                    {
                        spawnvehicle2("police2", new GTA.Math.Vector3(-1544.69f, -489.08f, 35.61f), new GTA.Math.Vector3(0, 0, 0), VehicleLockStatus.Locked);
                        tveh.Heading = 124f;
                    }
                    if (whib == 3)
                    {
                        spawnvehicle2("police2", new GTA.Math.Vector3(401.19f, -794.63f, 29.14f), new GTA.Math.Vector3(0, 0, 0), VehicleLockStatus.Locked);
                        tveh.Heading = 176.92f;
                    }
                    if (whib == 4)
                    {
                        spawnvehicle2("police2", new GTA.Math.Vector3(902.02f, -2242.06f, 30.35f), new GTA.Math.Vector3(0, 0, 0), VehicleLockStatus.Locked);
                        tveh.Heading = 84.25f;
                    }
                    if (whib == 5)
                    {
                        spawnvehicle2("police2", new GTA.Math.Vector3(1665.62f, 4834.24f, 41.99f), new GTA.Math.Vector3(0, 0, 0), VehicleLockStatus.Locked);
                        tveh.Heading = 356;
                    }
                    if (whib != 2)
                    {
                        // Each cop is read back from tped and seated at once; the second spawn
                        // replaces tped, so the driver must be seated before it runs.
                        spawnpedtolist("s_m_y_cop_01", tveh.Position, 0, false, true, WeaponHash.Pistol, true);
                        tped.SetIntoVehicle(tveh, VehicleSeat.Driver);
                        spawnpedtolist("s_m_y_cop_01", tveh.Position, 0, false, true, WeaponHash.Pistol, true);
                        tped.SetIntoVehicle(tveh, VehicleSeat.Passenger);

                    }

                }

            }


        }

        /// <summary>
        /// Starts the named music event and disables the wanted-level music so police music does
        /// not replace it while stars are active; clearall turns that flag back off.
        /// </summary>
        private void music(String song)
        {
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, song);

            Function.Call(Hash.SET_AUDIO_FLAG, "WantedMusicDisabled", true);
        }

        /// <summary>
        /// Sets up lockbox drilling for one box: prop, blip, drill pattern and animation index go
        /// into shared fields, drillingboxesactive is raised, and lootingdisabled keeps other
        /// looting off. Setting the rate of the synchronized scene in drillscene to 0 pauses
        /// it. The audio banks, the drill stream and the three lockbox animation dictionaries are
        /// only requested here and load in the background without being awaited. drillstage starts
        /// at 10 and drillseconds at 3 for the drill steps.
        /// </summary>
        private void createdepositscene(Prop prop, Blip blip, string pattern, int animindexl)
        {
            depoblip = blip;
            dindexphasenum = animindexl;
            drillingboxesactive = true;
            depositboxprop = prop;
            drillpatern = pattern;
            Function.Call(Hash.SET_SYNCHRONIZED_SCENE_RATE, drillscene, 0f);
            drillseconds = 3;
            lootingdisabled = true;
            onlyonced = true;

            Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "DLC_MPHEIST\\HEIST_FLEECA_DRILL", false, -1);
            Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "DLC_MPHEIST\\HEIST_FLEECA_DRILL_2", false, -1);
            Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "dlc_heist3\\casino_heist_finale_general_01", 1);
            Function.Call(Hash.LOAD_STREAM, "DRILL_POWER_UP", "casino_heist_finale_general_01");
          
            Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "DLC_MPHEIST\\HEIST_FLEECA_DRILL", false, -1);
            Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "DLC_MPHEIST\\HEIST_FLEECA_DRILL", 1);
            Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "DLC_MPHEIST\\HEIST_FLEECA_DRILL", false, -1);
            Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "DLC_MPHEIST/HEIST_FLEECA_DRILL", 1);
            demoncoren = 0;
            Function.Call(Hash.REQUEST_ANIM_DICT, "anim_heist@hs3f@ig10_lockbox_drill@pattern_03@lockbox_01@male@");
            Function.Call(Hash.REQUEST_ANIM_DICT, "anim_heist@hs3f@ig10_lockbox_drill@pattern_03@lockbox_02@male@");
            Function.Call(Hash.REQUEST_ANIM_DICT, "anim_heist@hs3f@ig10_lockbox_drill@pattern_03@lockbox_03@male@");
            Function.Call(Hash.REQUEST_SCRIPT_AUDIO_BANK, "casino_heist_finale_general_01", 0, -1);
            drillstage = 10;
          

        }
        /// <summary>
        /// Spawns two loot trolleys in the vault, with a blip for each. The settings are read in
        /// the order Cash, Gold, Diamonds, Random, and each true setting overwrites the one before,
        /// so Random wins whenever it is on. If none is true, the model and type fields keep their
        /// earlier values. vmodel, vaultcontstring2 and ttype2 describe the first trolley, and
        /// vmodel2, vaultcontstring3 and ttype3 the second.
        /// </summary>
        private void spawnvault()
        {
            vlspawned = true;

            if (MyIni.Read("Vault Allways Cash", "Settings") == "True")
            {
                vmodel = "ch_prop_ch_cash_trolly_01c";
                vmodel2 = "ch_prop_ch_cash_trolly_01c";
                vaultcontstring2 = "Cash";
                vaultcontstring3 = "Cash";
                ttype2 = "Cash";
                ttype3 = "Cash";
            }
            if (MyIni.Read("Vault Allways Gold", "Settings") == "True")
            {
                vmodel = "ch_prop_gold_trolly_01c";
                vmodel2 = "ch_prop_gold_trolly_01c";
                vaultcontstring3 = "Gold";
                vaultcontstring2 = "Gold";
                ttype3 = "Gold";
                ttype2 = "Gold";
            }
            if (MyIni.Read("Vault Allways Diamonds", "Settings") == "True")
            {
                vmodel = "ch_prop_diamond_trolly_01c";
                vmodel2 = "ch_prop_diamond_trolly_01c";
                vaultcontstring2 = "Diamonds";
                vaultcontstring3 = "Diamonds";
                ttype2 = "Diamonds";
                ttype3 = "Diamonds";
            }
            if (MyIni.Read("Vault Random", "Settings") == "True")
            {
                // Each trolley rolls separately: a value below 5 gives cash, 5 to 8 gold, and 9 or
                // more diamonds. Example: rolls of 2 and 9 give a cash trolley and a diamond
                // trolley.
                Int32 roll = Function.Call<Int32>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 10);
                if (roll < 5)
                {
                    vmodel = "ch_prop_ch_cash_trolly_01c";
                    vaultcontstring2 = "Cash";
                    ttype2 = "Cash";
                }
                if (roll > 4 && roll < 9)
                {
                    vmodel = "ch_prop_gold_trolly_01c";
                    vaultcontstring2 = "Gold";
                    ttype2 = "Gold";
                }
                if (roll > 8)
                {
                    vmodel = "ch_prop_diamond_trolly_01c";
                    vaultcontstring2 = "Diamonds";
                    ttype2 = "Diamonds";

                }
                roll = Function.Call<Int32>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 10);
                if (roll < 5)
                {
                    vmodel2 = "ch_prop_ch_cash_trolly_01c";
                    vaultcontstring3 = "Cash";
                    ttype3 = "Cash";
                }
                if (roll > 4 && roll < 9)
                {
                    vmodel2 = "ch_prop_gold_trolly_01c";
                    vaultcontstring3 = "Gold";
                    ttype3 = "Gold";
                }
                if (roll > 8)
                {
                    vmodel2 = "ch_prop_diamond_trolly_01c";
                    vaultcontstring3 = "Diamonds";
                    ttype3 = "Diamonds";

                }
            }


            // Both trolleys go into proplist2, which clearall deletes. Each prop is taken from
            // temproprdr straight after its spawn call, so vlp1 pairs with vmodel and vlp2 with
            // vmodel2.
            spawnproptolistrdr(vmodel, new GTA.Math.Vector3(5301.267578f, -5189.495f, 82.552391f), new GTA.Math.Vector3(0, 0, 95.204f), true, true, proplist2, 0);
            vlp1 = temproprdr;
            spawnproptolistrdr(vmodel2, new GTA.Math.Vector3(5299.597168f, -5190.545f, 82.552391f), new GTA.Math.Vector3(0, 0, -13.3234f), true, true, proplist2, 0);
            vlp2 = temproprdr;
            // The blip sprite and colour follow the content type: 272 green for cash, 618 yellow
            // for gold, 617 with colour 50 for diamonds. vl1b is read from objblip after these
            // checks; if the type matches none of them, no blip is made and vl1b keeps whatever
            // objblip already held.
            if (vaultcontstring2 == "Cash")
            {
                spawnblip(vlp1.Position, vaultcontstring2, 272, BlipColor.Green, true, false, true, objblips2);
            }
            if (vaultcontstring2 == "Gold")
            {
                spawnblip(vlp1.Position, vaultcontstring2, 618, BlipColor.Yellow, true, false, true, objblips2);
            }
            if (vaultcontstring2 == "Diamonds")
            {
                spawnblip(vlp1.Position, vaultcontstring2, 617, (BlipColor)50, true, false, true, objblips2);
            }
            vl1b = objblip;
            
            if (vaultcontstring3 == "Cash")
            {
                spawnblip(vlp2.Position, vaultcontstring3, 272, BlipColor.Green, true, false, true, objblips2);
            }
            if (vaultcontstring3 == "Gold")
            {
                spawnblip(vlp2.Position, vaultcontstring3, 618, BlipColor.Yellow, true, false, true, objblips2);
            }
            if (vaultcontstring3 == "Diamonds")
            {
                spawnblip(vlp2.Position, vaultcontstring3, 617, (BlipColor)50, true, false, true, objblips2);
            }
            vl2b = objblip;
        }
        /// <summary>
        /// Sets every living hostage to cower with duration -1, which keeps the task running until
        /// another replaces it; deleted and dead peds are skipped.
        /// </summary>
        private void cower()
        {
            foreach (Ped p in hostagepeds)
            {
                if (Function.Call<Boolean>(Hash.DOES_ENTITY_EXIST, p))
                {
                    if (p.IsAlive)
                    {
                        p.Task.Cower(-1);

                    }







                }


            }
        }
        /// <summary>
        /// Starts the fixed alarm music and disables wanted music in the same way as music; alert
        /// calls it.
        /// </summary>
        private void alarmmusic()
        {
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GR_SELL_HILL_CLIMB_START");

            Function.Call(Hash.SET_AUDIO_FLAG, "WantedMusicDisabled", true);


        }
        /// <summary>
        /// Ends the run: heiststate, heiststage and wnt return to -1, mainstate returns to 1,
        /// heistactive and initb are cleared, and wanted music is allowed again. Every tracked ped,
        /// blip and prop that still exists is removed, the music is stopped, and all lists are
        /// emptied so the next run starts with none.
        /// </summary>
        private void clearall()
        {
            heiststate = -1;
            mainstate = 1;
            heistactive = false;
            heiststage = -1;



            Function.Call(Hash.SET_AUDIO_FLAG, "WantedMusicDisabled", false);

            wnt = -1;

            initb = false;
            // Existence is checked first because peds may already have been removed.
            foreach (Ped p in interiorpeds)
            {
                if (Function.Call<Boolean>(Hash.DOES_ENTITY_EXIST, p))
                {
                    p.Delete();
                }
            }
            foreach (Ped p in hostagepeds)
            {
                if (Function.Call<Boolean>(Hash.DOES_ENTITY_EXIST, p))
                {
                    p.Delete();
                }
            }
            foreach (Ped p in pedlist)
            {
                if (Function.Call<Boolean>(Hash.DOES_ENTITY_EXIST, p))
                {
                    p.Delete();
                }
            }
            foreach (Blip b in objblips)
            {
                if (Function.Call<Boolean>(Hash.DOES_BLIP_EXIST, b))
                {
                    b.Remove();
                }
            }
            foreach (Blip b in objblips2)
            {
                if (Function.Call<Boolean>(Hash.DOES_BLIP_EXIST, b))
                {
                    b.Remove();
                }
            }
            foreach (Prop p in proplist)
            {
                if (Function.Call<Boolean>(Hash.DOES_ENTITY_EXIST, p))
                {
                    p.Delete();
                }


            }
            proplist.Clear();
            foreach (Prop p in proplist2)
            {
                if (Function.Call<Boolean>(Hash.DOES_ENTITY_EXIST, p))
                {
                    p.Delete();
                }


            }
            proplist2.Clear();
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "HEI4_FIN_STOP_MUSIC");
            interiorpeds.Clear();
            hostagepeds.Clear();
            pedlist.Clear();
            objblips.Clear();
            objblips2.Clear();
            proplist.Clear();
            proplist2.Clear();
        }

        /// <summary>
        /// Raises the alarm: heistactive and alerted are set, which makes exit call police; heiststate
        /// returns to 0 and guard is set to fight its hated targets. guard must already be
        /// assigned, or the Task access throws.
        /// </summary>
        private void alert()
        {
            heistactive = true;
            alerted = true;
            heiststate = 0;

            GTA.UI.Notify("Bank alerted.");
            guard.Task.FightAgainstHatedTargets(88889);
            alarmmusic();

        }
        /// <summary>
        /// Starts the CCTV grace period: camalerted is set and camtime stamps the current game
        /// time, so later Game.GameTime values can be measured against it. The help text tells the
        /// player to eliminate the guard within that delay.
        /// </summary>
        private void camalert()
        {
            GTA.UI.Notify("Camera alerted.");
            GTA.UI.ShowHelpMessage("There is a small delay on the CCTV footage. Eliminate the security guard before he notices you.", 9000);
            camalerted = true;

            camtime = Game.GameTime;
        }
    }
}
