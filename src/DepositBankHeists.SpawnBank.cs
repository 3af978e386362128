/*
 * Builds the bank interior inside the North Yankton map each time the player enters. It requests
 * animation dictionaries and map pieces, places the vault, cabinet walls, gates and loot props,
 * and then sets the exit points for the bank chosen by ent. Steps pass their results through
 * shared fields, because each spawn helper leaves its prop, ped or blip in temproprdr, tped or
 * objblip for the next line to pick up. The first entry of a run also resets the heist state and
 * spawns the guard, the teller, the keys, optional civilians and the camera blips. Later entries
 * skip that and respawn only loot not yet taken. exit undoes the map and the proplist props, and
 * clearall ends the run by clearing initb.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using GTA.Math;

namespace DepositBankHeists {
	public partial class DepositBankHeists : Script {
		/// <summary>
		/// ent picks one of six banks, 0 to 5, whose exit points are set further down. Any other
		/// value leaves frnt, bck, outhed1, outhed2 and whib as an earlier call left them.
		/// </summary>
		private void spawnbank(int ent) {
			// Animation dictionaries are only requested here and load in the background while the
			// props spawn. The four pattern_02 lockbox dictionaries match the names drillstep
			// builds: with drillpatern "pattern_02" and dindexphasenum 2 it asks for the
			// lockbox_03 dictionary. The jailor key-turn dictionary is the one gate plays when
			// keys unlock a gate.
			Function.Call(Hash.REQUEST_ANIM_DICT, "mp_facial");
			Function.Call(Hash.REQUEST_ANIM_DICT, "anim_heist@hs3f@ig10_lockbox_drill@pattern_02@lockbox_01@male@");
			Function.Call(Hash.REQUEST_ANIM_DICT, "anim_heist@hs3f@ig10_lockbox_drill@pattern_02@lockbox_02@male@");
			Function.Call(Hash.REQUEST_ANIM_DICT, "anim_heist@hs3f@ig10_lockbox_drill@pattern_02@lockbox_03@male@");
			Function.Call(Hash.REQUEST_ANIM_DICT, "anim_heist@hs3f@ig10_lockbox_drill@pattern_02@lockbox_04@male@");
			// The map pieces requested here by name are removed by the same names in exit when
			// iplsloaded is set, so a piece added here must be added there too, or it stays loaded
			// after the player leaves.
			Function.Call(Hash.REQUEST_IPL, "plg_01");
			Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@hack");
			cashnuts = false;
			Function.Call(Hash.REQUEST_IPL, "prologue01");
			Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig1_table_grab@gold@male@");
			Function.Call(Hash.REQUEST_IPL, "prologue01_lod");
			Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig1_table_grab@cash@male@");
			Function.Call(Hash.REQUEST_IPL, "prologue01c");
			Function.Call(Hash.REQUEST_ANIM_DICT, "anim@heists@ornate_bank@grab_cash");
			Function.Call(Hash.REQUEST_IPL, "prologue01c_lod");
			Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@player@freemode@tun_prep_grab_midd_ig3@male@");
			Function.Call(Hash.REQUEST_IPL, "prologue01d");
			Function.Call(Hash.REQUEST_ANIM_DICT, "anim@scripted@heist@ig13_jailor_key_turn@male@");
			Function.Call(Hash.REQUEST_IPL, "prologue01d_lod");
			// exit clears this timecycle modifier when the player leaves.
			Function.Call(Hash.SET_TIMECYCLE_MODIFIER, "int_Hospital_BlueB");
			Function.Call(Hash.REQUEST_IPL, "prologue01f");
			Function.Call(Hash.REQUEST_IPL, "prologue01f_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue01g");
			Function.Call(Hash.REQUEST_IPL, "prologue01h");
			Function.Call(Hash.REQUEST_IPL, "prologue01h_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue01i");
			Function.Call(Hash.REQUEST_IPL, "prologue01i_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue01j");
			Function.Call(Hash.REQUEST_IPL, "prologue01j_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue01k");
			Function.Call(Hash.REQUEST_IPL, "prologue01k_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue01z");
			Function.Call(Hash.REQUEST_IPL, "prologue01z_lod");
			Function.Call(Hash.REQUEST_IPL, "plg_02");
			Function.Call(Hash.REQUEST_IPL, "prologue02");
			Function.Call(Hash.REQUEST_IPL, "prologue02_lod");
			Function.Call(Hash.REQUEST_IPL, "plg_03");
			Function.Call(Hash.REQUEST_IPL, "prologue03");
			Function.Call(Hash.REQUEST_IPL, "prologue03_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue03b");
			Function.Call(Hash.REQUEST_IPL, "prologue03b_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue03_grv_dug");
			Function.Call(Hash.REQUEST_IPL, "prologue03_grv_dug_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue03b");
			Function.Call(Hash.REQUEST_IPL, "prologue0_grv_torch");
			Function.Call(Hash.REQUEST_IPL, "plg_04");
			Function.Call(Hash.REQUEST_IPL, "prologue04");
			Function.Call(Hash.REQUEST_IPL, "prologue04_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue04b");
			Function.Call(Hash.REQUEST_IPL, "prologue04b_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue04_cover");
			Function.Call(Hash.REQUEST_IPL, "des_potree_end");
			Function.Call(Hash.REQUEST_IPL, "des_potree_start");
			Function.Call(Hash.REQUEST_IPL, "des_potree_start_lod");
			Function.Call(Hash.REQUEST_IPL, "plg_05");
			Function.Call(Hash.REQUEST_IPL, "prologue05");
			Function.Call(Hash.REQUEST_IPL, "prologue05_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue05b");
			Function.Call(Hash.REQUEST_IPL, "prologue05b_lod");
			Function.Call(Hash.REQUEST_IPL, "plg_06");
			Function.Call(Hash.REQUEST_IPL, "prologue06");
			Function.Call(Hash.REQUEST_IPL, "prologue06_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue06b");
			Function.Call(Hash.REQUEST_IPL, "prologue06b_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue06_int");
			Function.Call(Hash.REQUEST_IPL, "prologue06_int_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue06_pannel");
			Function.Call(Hash.REQUEST_IPL, "prologue06_pannel_lod");
			Function.Call(Hash.REQUEST_IPL, "prologue_m2_door");
			Function.Call(Hash.REQUEST_IPL, "prologue_m2_door_lod");
			Function.Call(Hash.REQUEST_IPL, "plg_occl_00");
			Function.Call(Hash.REQUEST_IPL, "prologue_occl");
			Function.Call(Hash.REQUEST_IPL, "plg_rd");
			Function.Call(Hash.REQUEST_IPL, "prologuerd");
			Function.Call(Hash.REQUEST_IPL, "prologuerdb");
			Function.Call(Hash.REQUEST_IPL, "prologuerd_lod");
			// exit turns this map flag off again, after it has deleted the proplist props.
			Function.Call(Hash._SET_NORTH_YANKTON_MAP, true);
			// termp keeps the security panel. The Vault Terminal blip made further down sits at
			// the same X and Y, just higher.
			spawnproptolistrdr("ba_prop_battle_secpanel", new Vector3(5296.7173f, -5190.832f, 83.6761f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
			termp = temproprdr;
			// Every static prop here is frozen with collision and goes into proplist. exit deletes
			// that list on each leave, so the whole interior is rebuilt on every entry.
			spawnproptolistrdr("m24_1_prop_m24_1_carrier_station_gate", new Vector3(5315.1016f, -5178.648f, 82.5299f), new Vector3(0f, 0f, 0f), true, true, proplist, 0);
			spawnproptolistrdr("m24_1_prop_m24_1_carrier_station_gate", new Vector3(5312.399f, -5178.648f, 82.5299f), new Vector3(0f, 0f, 0f), true, true, proplist, 0);
			spawnproptolistrdr("m24_1_prop_m24_1_carrier_station_gate", new Vector3(5317.2183f, -5178.648f, 82.5299f), new Vector3(0f, 0f, 180f), true, true, proplist, 0);
			spawnproptolistrdr("prop_box_wood03a", new Vector3(5318.531f, -5175.025f, 82.3258f), new Vector3(0f, 0f, -1f), true, true, proplist, 0);
			spawnproptolistrdr("prop_box_wood03a", new Vector3(5309.531f, -5175.825f, 82.3258f), new Vector3(0f, 0f, 100.9997f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_lobay_pillar", new Vector3(5315.1104f, -5210.092f, 82.5186f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_lobay_pillar", new Vector3(5316.6655f, -5210.941f, 82.5186f), new Vector3(0f, 0f, -31.9997f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_lobay_pillar", new Vector3(5317.266f, -5212.443f, 82.5186f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_lobay_pillar", new Vector3(5317.266f, -5213.643f, 82.5186f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_lobay_pillar", new Vector3(5316.1104f, -5210.092f, 82.5186f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
			// Pauses this script for half a second before the cabinets are placed. deleteswitch
			// goes back to 0 here, after exit set it to -1.
			Wait(500);
			deleteswitch = 0;
			// Each cabinet stored in rootprop is a root. spawnattatchedprop spawns a copy at the
			// root's position and attaches it at the offset, so offsets (2,0,0) and (4,0,0)
			// continue a row along the root's own X axis. If the root model fails to load,
			// temproprdr and so rootprop keep the previous prop.
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5302.315f, -5195.634f, 82.5186f), new Vector3(0f, 0f, -180f), true, true, proplist, 0);
			rootprop = temproprdr;
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(2f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(4f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(4.6f, -0.4f, 0f), new Vector3(0f, 0f, -90f), rootprop);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.3145f, -5193.234f, 82.5186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			rootprop = temproprdr;
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(2f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(4f, 0f, 2.8f), new Vector3(0f, 0f, 0f), rootprop);
			// Neither this spawn nor the next reassigns rootprop. The four attachments after them
			// therefore still hang off the cabinet that was spawned with heading 90 before them.
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5296.8027f, -5189.157f, 87.5186f), new Vector3(0f, -180f, -90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_vault_d_frame_01a", new Vector3(5296.775f, -5189.18f, 82.5186f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(8f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(10f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(2f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(10.4f, -0.9f, 0f), new Vector3(0f, 0f, -90f), rootprop);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5300.2144f, -5182.435f, 82.5186f), new Vector3(0f, 0f, 0f), true, true, proplist, 0);
			rootprop = temproprdr;
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(2f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(3.1f, -0.5f, 0f), new Vector3(0f, 0f, -29f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(-2f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5298.2134f, -5187.235f, 82.5186f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
			rootprop = temproprdr;
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(-1.9f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(3.9f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5299.814f, -5191.735f, 82.5186f), new Vector3(0f, 0f, 0f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5301.814f, -5191.406f, 82.5186f), new Vector3(0f, 0f, 20f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.802f, -5190.726f, 82.5186f), new Vector3(0f, 0f, 0f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.802f, -5187.654f, 82.5186f), new Vector3(0f, 0f, 180f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5299.802f, -5184.854f, 82.5186f), new Vector3(0f, 0f, 180f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5301.802f, -5184.854f, 82.5186f), new Vector3(0f, 0f, 180f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5302.4023f, -5186.355f, 82.5186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5302.8027f, -5187.256f, 82.5186f), new Vector3(0f, 0f, -180f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5304.303f, -5188.856f, 82.5186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5304.303f, -5190.856f, 82.5186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5303.544f, -5191.106f, 82.5186f), new Vector3(0f, 0f, 0f), true, true, proplist, 0);
			// The same layout is repeated one tier up, at height 85.0186 instead of 82.5186, with
			// the same attach offsets.
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5302.315f, -5195.634f, 85.0186f), new Vector3(0f, 0f, -180f), true, true, proplist, 0);
			rootprop = temproprdr;
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(2f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(4f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(4.6f, -0.4f, 0f), new Vector3(0f, 0f, -90f), rootprop);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.3145f, -5193.234f, 82.5186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			rootprop = temproprdr;
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(2f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(8f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(10f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(2f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(10.4f, -0.9f, 0f), new Vector3(0f, 0f, -90f), rootprop);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5300.2144f, -5182.435f, 85.0186f), new Vector3(0f, 0f, 0f), true, true, proplist, 0);
			rootprop = temproprdr;
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(2f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(3.1f, -0.5f, 0f), new Vector3(0f, 0f, -29f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(-2f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5298.2134f, -5187.235f, 85.0186f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
			rootprop = temproprdr;
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(-1.9f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnattatchedprop("ch_prop_ch_sec_cabinet_02a", new Vector3(3.9f, 0f, 0f), new Vector3(0f, 0f, 0f), rootprop);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5299.814f, -5191.735f, 85.0186f), new Vector3(0f, 0f, 0f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5301.814f, -5191.406f, 85.0186f), new Vector3(0f, 0f, 20f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.802f, -5190.726f, 85.0186f), new Vector3(0f, 0f, 0f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.802f, -5187.654f, 85.0186f), new Vector3(0f, 0f, 180f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5299.802f, -5184.854f, 85.0186f), new Vector3(0f, 0f, 180f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5301.802f, -5184.854f, 85.0186f), new Vector3(0f, 0f, 180f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5302.4023f, -5186.355f, 85.0186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5302.8027f, -5187.256f, 85.0186f), new Vector3(0f, 0f, -180f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5304.303f, -5188.856f, 85.0186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5304.303f, -5190.856f, 85.0186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5303.544f, -5191.106f, 85.0186f), new Vector3(0f, 0f, 0f), true, true, proplist, 0);
			isnz = false;
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.3145f, -5193.233f, 85.0186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.3145f, -5191.233f, 85.0186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.3145f, -5185.233f, 85.0186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.3145f, -5183.233f, 85.0186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.3145f, -5187.233f, 85.0186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5297.3145f, -5187.233f, 82.5186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_service_trolley_01a", new Vector3(5317.5674f, -5208.078f, 82.4288f), new Vector3(0f, 0f, 134.8909f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_vault_d_frame_01a", new Vector3(5296.775f, -5189.18f, 82.5186f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_01j", new Vector3(5301.7124f, -5189.64f, 82.5186f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5301.7124f, -5189.64f, 82.5186f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5302.308f, -5188.85f, 84.949f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5302.308f, -5190.85f, 84.949f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5302.308f, -5191.631f, 82.449f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5301.002f, -5188.098f, 82.449f), new Vector3(0f, 0f, 156.9993f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5299.813f, -5187.597f, 82.449f), new Vector3(0f, 0f, 156.9993f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5301.002f, -5188.098f, 84.649f), new Vector3(0f, 0f, 156.9993f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5299.813f, -5187.597f, 84.649f), new Vector3(0f, 0f, 156.9993f), true, true, proplist, 0);
			spawnproptolistrdr("m23_1_prop_m31_facilitydoor_01a", new Vector3(5298.957f, -5191.417f, 82.417f), new Vector3(90f, 90f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("m23_1_prop_m31_shutter_01a", new Vector3(5318.562f, -5185.067f, 82.5348f), new Vector3(0f, 0f, 180f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5318.767f, -5206.231f, 82.5186f), new Vector3(0f, 0f, -37.9767f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5317.666f, -5204.93f, 82.5186f), new Vector3(0f, 0f, -180f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5320.188f, -5207.757f, 82.5186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5320.178f, -5207.757f, 82.5186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5317.666f, -5204.93f, 84.7186f), new Vector3(0f, 0f, -180f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5320.188f, -5207.757f, 84.7186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5320.178f, -5207.757f, 84.7186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5320.178f, -5208.756f, 84.7186f), new Vector3(0f, 0f, 90f), true, true, proplist, 0);
			spawnproptolistrdr("ch_prop_ch_sec_cabinet_02a", new Vector3(5319.1357f, -5205.75f, 84.9186f), new Vector3(0f, 0f, 142.0233f), true, true, proplist, 0);
			// Waits one frame at a time until temproprdr exists. temproprdr holds the last prop
			// that spawned successfully, so if the final model did not load, the loop tests an
			// earlier prop instead.
			while (!Function.Call<bool>(Hash.DOES_ENTITY_EXIST, temproprdr)) {
				Wait(0);
			}
			Wait(10);
			// Example: ent 3 sets frnt (393.44, -782.41) facing 268.97, bck (370.21, -771.76)
			// facing 359.91, and whib 3. exit then uses whib 3 to park the locked police car at
			// (401.19, -794.63). whib 2 gets no car there.
			if (ent == 0) {
				frnt = new Vector3(-405.39f, 6150.61f, 31.68f);
				bck = new Vector3(-428.19f, 6162.12f, 31.68f);
				outhed1 = 231.69f;
				outhed2 = 43.62f;
				whib = 0;
			}
			if (ent == 1) {
				frnt = new Vector3(-1570.72f, -481.76f, 35.82f);
				bck = new Vector3(-1557.77f, -470.13f, 35.82f);
				outhed1 = 179f;
				outhed2 = 276.45f;
				whib = 1;
			}
			if (ent == 2) {
				frnt = new Vector3(386.84f, -988.51f, 29.42f);
				outhed1 = 267.4f;
				outhed2 = 85.14f;
				bck = new Vector3(350.32f, -995.1f, 29.42f);
				whib = 2;
			}
			if (ent == 3) {
				bck = new Vector3(370.21f, -771.76f, 29.28f);
				outhed2 = 359.91f;
				frnt = new Vector3(393.44f, -782.41f, 29.29f);
				outhed1 = 268.97f;
				whib = 3;
			}
			if (ent == 4) {
				bck = new Vector3(860.1f, -2273.51f, 30.55f);
				outhed2 = 83.78f;
				frnt = new Vector3(882.12f, -2257.8f, 32.46f);
				outhed1 = 356.48f;
				whib = 4;
			}
			if (ent == 5) {
				frnt = new Vector3(1683.04f, 4855.31f, 42.06f);
				outhed1 = 97.77f;
				bck = new Vector3(1701.61f, 4856.76f, 42.03f);
				outhed2 = 277.79f;
				whib = 5;
			}
			cashnuts = false;
			// Runs only on the first entry of a run, because initb stays true until clearall
			// resets it. Loot, camera and gate flags set later in the run therefore survive exit
			// and re-entry.
			if (!initb) {
				// Holds one entry per deposit box, four in all. drillstep writes 1 at
				// dindexphasenum and sets depo1done once no 0 remains. The list must be longer
				// than any index drillstep writes, or the assignment throws.
				dindexlist.Clear();
				da = true;
				depo1done = false;
				dindexlist.Add(0);
				inc = false;
				dindexlist.Add(0);
				dindexlist.Add(0);
				dindexlist.Add(0);
				copsin = false;
				// These props go into proplist2, which exit leaves alone, so the deposit cabinet
				// and both key props are made only once per run and stay across exits. clearall
				// deletes them.
				spawnproptolistrdr("ch_prop_ch_sec_cabinet_01e", new Vector3(5318.767f, -5206.231f, 82.5186f), new Vector3(0f, 0f, -37.9767f), true, true, proplist2, 0);
				depositboxprop = temproprdr;
				spawnproptolistrdr("bkr_prop_jailer_keys_01a", new Vector3(5302.9697f, -5174.625f, 83.3091f), new Vector3(0f, 0f, -36.0839f), true, true, proplist2, 0);
				key2 = temproprdr;
				spawnproptolistrdr("bkr_prop_jailer_keys_01a", new Vector3(5313.0347f, -5208.286f, 83.3091f), new Vector3(0f, 0f, -144.8719f), true, true, proplist2, 0);
				key1 = temproprdr;
				// The guard is armed with a pistol and made a cop, but it is not a hostage, so
				// cower skips it. alert gives it a fight task, so the guard must be spawned before
				// alert can run.
				spawnpedtolist("s_m_m_security_01", new Vector3(5301.5f, -5175.62f, 83.52f), 355f, false, true, WeaponHash.Pistol, true);
				guard = tped;
				// The teller branch always puts the business model into pedmodel, and the spawn on
				// the next line reads it. blockflee acts on tped, so it has to follow the spawn
				// that set tped.
				randomizemodeltype(true);
				spawnpedtolist(pedmodel, new Vector3(5313.75f, -5207.29f, 83.52f), 179f, false, false, WeaponHash.Unarmed, false);
				blockflee();
				tellerped = tped;
				lindexphaselist2.Clear();
				cowering = false;
				tellopening = false;
				lindexphaselist.Clear();
				istime = 0;
				haskeys = false;
				lindexlist.Clear();
				dualanim = true;
				use2 = false;
				// lindexphaselist2, lindexphaselist and lindexlist each end with three zero
				// entries after the adds spread through this block.
				lindexphaselist2.Add(0);
				lindexphaselist2.Add(0);
				b1l = false;
				b2l = false;
				sidelooted = false;
				alerted = false;
				lindexphaselist2.Add(0);
				// All nine camera flags start true, so nine camera blips are made below unless
				// discams is set. camcheck returns false once a camera is shot.
				cam9 = true;
				lindexphaselist.Add(0);
				wept = 0;
				camtime = 0;
				v1l = false;
				v2l = false;
				lindexphaselist.Add(0);
				lindexphaselist.Add(0);
				cam8 = true;
				cam7 = true;
				cam6 = true;
				cam5 = true;
				cam4 = true;
				cam3 = true;
				cam2 = true;
				cam1 = true;
				lindexlist.Add(0);
				lindexlist.Add(0);
				camalerted = false;
				lindexlist.Add(0);
				totaltake = 0;
				take100int = 0;
				takeint = 0;
				millinttake = 0;
				vlooted = false;
				vdoorop = false;
				cmod = "s_m_y_cop_01";
				vlspawned = false;
				// gate adds bullet hits near each gate to its counter, and three hits unlock the
				// gate. The g1f to g3f flags are passed as the frozen argument when the gates are
				// spawned below.
				gateshotcount = 0;
				g1f = true;
				gateshotcount2 = 0;
				g2f = true;
				gateshotcount3 = 0;
				g3f = true;
				gun = WeaponHash.Pistol;
				initb = true;
				// timepeds stamps the game time at which this run's peds were set up.
				timepeds = Game.GameTime;
				// The settings are read in the order always cash, always gold, random, and each
				// true one overwrites the one before, so random wins when it is on. If none is
				// true, sidemodel keeps whatever it held before.
				if (MyIni.Read("Side Allways Cash", "Settings") == "True") {
					sidemodel = "h4_prop_h4_cash_stack_01a";
				}
				if (MyIni.Read("Side Allways Gold", "Settings") == "True") {
					sidemodel = "h4_prop_h4_gold_stack_01a";
				}
				if (MyIni.Read("Side Random", "Settings") == "True") {
					// A roll below 5 gives the cash stack and any other roll gives gold. Example:
					// a roll of 5 gives gold.
					int l = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 6);
					if (l < 5) {
						sidemodel = "h4_prop_h4_cash_stack_01a";
					} else {
						sidemodel = "h4_prop_h4_gold_stack_01a";
					}
				}
				if (MyIni.Read("Back Allways Cash", "Settings") == "True") {
					bmodel = "h4_prop_h4_cash_stack_01a";
				}
				if (MyIni.Read("Back Allways Gold", "Settings") == "True") {
					bmodel = "h4_prop_h4_gold_stack_01a";
				}
				if (MyIni.Read("Back Random", "Settings") == "True") {
					// Both back stacks share bmodel, so they are always the same kind. Example: a
					// roll of 6 is not below 5, so both are gold.
					int q = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 8);
					if (q < 5) {
						bmodel = "h4_prop_h4_cash_stack_01a";
					} else {
						bmodel = "h4_prop_h4_gold_stack_01a";
					}
				}
				// Each civilian is spawned as a hostage, so it goes into hostagepeds for cower and
				// clearall, and each depends on its own roll. Example: a first roll of 4 is above
				// 2 and spawns the first customer on the phone.
				if (MyIni.Read("Spawn Civilians", "Settings") == "True") {
					int t = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 6);
					if (t > 2) {
						randomizemodeltype(false);
						spawnpedtolist(pedmodel, new Vector3(5314.14f, -5213.13f, 83.52f), 344f, true, false, WeaponHash.Unarmed, false);
						tped.Task.UseMobilePhone(-1);
						blockflee();
					}
					t = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 6);
					if (t > 2) {
						randomizemodeltype(false);
						spawnpedtolist(pedmodel, new Vector3(5315.19f, -5211.86f, 83.52f), 108f, true, false, WeaponHash.Unarmed, false);
						tped.Task.UseMobilePhone(-1);
						blockflee();
					}
					// The fourth customer's roll sits inside this branch, so it is rolled only
					// when the third customer spawned.
					t = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 3);
					if (t > 1) {
						randomizemodeltype(false);
						spawnpedtolist(pedmodel, new Vector3(5313.42f, -5210.51f, 83.52f), 0.72f, true, false, WeaponHash.Unarmed, false);
						t = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 3);
						if (t > 1) {
							randomizemodeltype(false);
							spawnpedtolist(pedmodel, new Vector3(5311.27f, -5212.03f, 83.52f), 338f, true, false, WeaponHash.Unarmed, false);
							blockflee();
						}
					}
					t = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 3);
					if (t > 1) {
						randomizemodeltype(false);
						spawnpedtolist(pedmodel, new Vector3(5315.952f, -5213.438f, 83.52f), 359f, true, false, WeaponHash.Unarmed, false);
						tped.Task.UseMobilePhone(-1);
						blockflee();
					}
				}
				// With discams set, no camera blips are made, but the cam flags stay true.
				if (!discams) {
					if (cam1) {
						spawnblip(new Vector3(5315.504f, -5182.486f, 85.6961f), "Camera", 1, BlipColor.Red, true, false, true, objblips);
						cam1b = objblip;
					}
					if (cam2) {
						spawnblip(new Vector3(5292.9546f, -5178.317f, 85.6961f), "Camera", 1, BlipColor.Red, true, false, true, objblips);
						cam2b = objblip;
					}
					if (cam3) {
						spawnblip(new Vector3(5294.45f, -5188.74f, 85.6961f), "Camera", 1, BlipColor.Red, true, false, true, objblips);
						cam3b = objblip;
					}
					if (cam4) {
						spawnblip(new Vector3(5307.91f, -5198.1f, 85.6961f), "Camera", 1, BlipColor.Red, true, false, true, objblips);
						cam4b = objblip;
					}
					if (cam5) {
						spawnblip(new Vector3(5310.253f, -5199.993f, 85.6961f), "Camera", 1, BlipColor.Red, true, false, true, objblips);
						cam5b = objblip;
					}
					if (cam6) {
						spawnblip(new Vector3(5305.8315f, -5205.1924f, 85.6961f), "Camera", 1, BlipColor.Red, true, false, true, objblips);
						cam6b = objblip;
					}
					if (cam7) {
						spawnblip(new Vector3(5306.0835f, -5214.038f, 85.6961f), "Camera", 1, BlipColor.Red, true, false, true, objblips);
						cam7b = objblip;
					}
					if (cam8) {
						spawnblip(new Vector3(5305.9717f, -5208.982f, 85.6961f), "Camera", 1, BlipColor.Red, true, false, true, objblips);
						cam8b = objblip;
					}
					if (cam9) {
						spawnblip(new Vector3(5293.6294f, -5194.654f, 85.6961f), "Camera", 1, BlipColor.Red, true, false, true, objblips);
						cam9b = objblip;
					}
				}
			}
			// A stack respawns only while its looted flag is false. simplestep sets sidelooted,
			// b1l or b2l when the stack is taken, so a taken stack never returns on re-entry. Any
			// model other than the cash stack gets the gold blip.
			if (!sidelooted) {
				spawnproptolistrdr(sidemodel, new Vector3(5317.67f, -5208.159f, 83.4288f), new Vector3(0f, 0f, 135.4948f), true, true, proplist, 0);
				sideloot = temproprdr;
				if (sidemodel == "h4_prop_h4_cash_stack_01a") {
					spawnblip(new Vector3(5317.67f, -5208.159f, 83.4288f), "Cash", 272, BlipColor.Green, true, false, true, objblips);
					sideb = objblip;
				} else {
					spawnblip(new Vector3(5317.67f, -5208.159f, 83.4288f), "Gold", 618, BlipColor.Yellow, true, false, true, objblips);
					sideb = objblip;
				}
			}
			if (!b1l) {
				spawnproptolistrdr(bmodel, new Vector3(5318.3433f, -5174.914f, 83.4733f), new Vector3(0f, 0f, -91.2633f), true, true, proplist, 0);
				blp1 = temproprdr;
				if (bmodel == "h4_prop_h4_cash_stack_01a") {
					spawnblip(new Vector3(5318.3433f, -5174.914f, 83.4733f), "Cash", 272, BlipColor.Green, true, false, true, objblips);
					bl1b = objblip;
				} else {
					spawnblip(new Vector3(5318.3433f, -5174.914f, 83.4733f), "Gold", 618, BlipColor.Yellow, true, false, true, objblips);
					bl1b = objblip;
				}
			}
			if (!b2l) {
				spawnproptolistrdr(bmodel, new Vector3(5309.5474f, -5176.05f, 83.4733f), new Vector3(0f, 0f, 11.4916f), true, true, proplist, 0);
				blp2 = temproprdr;
				if (bmodel == "h4_prop_h4_cash_stack_01a") {
					spawnblip(new Vector3(5309.5474f, -5176.05f, 83.4733f), "Cash", 272, BlipColor.Green, true, false, true, objblips);
					bl2b = objblip;
				} else {
					spawnblip(new Vector3(5309.5474f, -5176.05f, 83.4733f), "Gold", 618, BlipColor.Yellow, true, false, true, objblips);
					bl2b = objblip;
				}
			}
			// hack sets vdoorop and turns the door to 118.7139. Re-entry after the hack therefore
			// spawns the door already at that heading, with no terminal blip. Otherwise the door
			// is closed at -90, and the terminal blip is made with short range off and kept in
			// termb, which hack removes.
			if (vdoorop) {
				spawnproptolistrdr("prop_ld_vault_door", new Vector3(5296.5596f, -5188.358f, 82.57381f), new Vector3(0f, 0f, 118.7139f), true, true, proplist, 0);
				vdoor = temproprdr;
			} else {
				spawnblip(new Vector3(5296.7173f, -5190.832f, 84.0061f), "Vault Terminal", 1, BlipColor.Green, false, false, true, objblips);
				termb = objblip;
				spawnproptolistrdr("prop_ld_vault_door", new Vector3(5296.5596f, -5188.358f, 82.57381f), new Vector3(0f, 0f, -90f), true, true, proplist, 0);
				vdoor = temproprdr;
			}
			// Each gate's frozen state comes from its g1f, g2f or g3f flag, so a gate respawns
			// unfrozen only when its flag is false.
			spawnproptolistrdr("v_ilev_bk_gate2", new Vector3(5308.8403f, -5208.241f, 82.468506f), new Vector3(0f, 0f, 0f), g1f, true, proplist, 0);
			g1 = temproprdr;
			spawnproptolistrdr("v_ilev_bk_gate2", new Vector3(5316.519f, -5205.743f, 82.468506f), new Vector3(0f, 0f, -90f), g2f, true, proplist, 0);
			g2 = temproprdr;
			spawnproptolistrdr("v_ilev_bk_gate2", new Vector3(5315.888f, -5178.647f, 82.468506f), new Vector3(0f, 0f, 0f), g3f, true, proplist, 0);
			g3 = temproprdr;
			// Once everything is placed, each existing prop in proplist is detached, so attached
			// cabinets stop following their root.
			foreach (Prop p in proplist) {
				if (Function.Call<bool>(Hash.DOES_ENTITY_EXIST, p)) {
					p.Detach();
				}
			}
			// Restores the stage that exit saved in savedheiststage, after it had reset heiststage
			// to -1.
			if (heistactive) {
				heiststage = savedheiststage;
			}
			// A back entry starts the heist at stage 0 and state 0. The script waits 1 s before
			// showing the camera warning for 11 s.
			if (backentry) {
				heistactive = true;
				heiststage = 0;
				GTA.Script.Wait(1000);
				GTA.UI.ShowHelpMessage("~r~Security cameras ~w~are active. Shoot them or eliminate the ~r~cameraman ~w~to avoid being spotted.", 11000);
				heiststate = 0;
			}
		}
	}
}
