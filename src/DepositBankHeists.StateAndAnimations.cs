/*
 * Restores shared mission state and prepares scripted animations. The fingerprint minigame's piece
 * order, cursor position and slice sprite names return to fixed defaults, and spawned peds, props
 * and blips are removed. Animation requests only store their parameters in fields and reset
 * simpleanim to 0, optionally after spawning a frozen prop.
 */
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using System.Collections.Generic;

namespace DepositBankHeists
{
    public partial class DepositBankHeists : Script
    {
		private void resethack()
		{
			// The eight piece values form a permutation of 0 to 7, so each index appears exactly
			// once.
			hackeight = 5;
			hackseven = 7;
			hacksix = 6;
			hackfive = 3;
			hackfour = 2;
			hackthree = 0;
			hacktwo = 4;
			hackone = 1;
			spriteXselect = 0.326f;
			spriteYselect = 0.358f;
			cayos1 = "fingerprint_hacking_minigame_fingerprints_01_slice_02";
			cayos2 = "fingerprint_hacking_minigame_fingerprints_01_slice_05";
			cayos3 = "fingerprint_hacking_minigame_fingerprints_01_slice_01";
			cayos4 = "fingerprint_hacking_minigame_fingerprints_01_slice_03";
			cayos5 = "fingerprint_hacking_minigame_fingerprints_01_slice_04";
			cayos6 = "fingerprint_hacking_minigame_fingerprints_01_slice_07";
			cayos7 = "fingerprint_hacking_minigame_fingerprints_01_slice_08";
			cayos8 = "fingerprint_hacking_minigame_fingerprints_01_slice_06";
		}

		private void clear()
		{
			foreach (Ped p in pedlist)
			{
				// Only entities still present in the game world are deleted.
				if (Function.Call<bool>(Hash.DOES_ENTITY_EXIST, p))
				{
					p.Delete();
				}
			}
			foreach (Prop p in proplist)
			{
				if (Function.Call<bool>(Hash.DOES_ENTITY_EXIST, p))
				{
					p.Delete();
				}
			}
			foreach (Blip b in objblips)
			{
				if (Function.Call<bool>(Hash.DOES_BLIP_EXIST, b))
				{
					b.Remove();
				}
			}
			mainstate = 1;
			heiststate = -1;
		}

		private void fade(bool inorout, int time)
		{
			// True fades in and false fades out, over time milliseconds.
			if (inorout)
			{
				Game.FadeScreenIn(time);
			}
			else
			{
				Game.FadeScreenOut(time);
			}
		}

		private void simpleanimation(Vector3 pos, Vector3 rot, string animindex, string panim, string proanim, string modelname, bool twostage, string proanim2, string panim2)
		{
			twostageanim = twostage;
			sapos = pos;
			sarot = rot;
			animindexi = animindex;
			panimi = panim;
			proanimi = proanim;
			// A prop is spawned only when delsimpphone and dualanim are true and pae is false;
			// otherwise temprop keeps its earlier value.
			if (delsimpphone==true && dualanim==true && pae==false)
			{
				Model pmodel = new Model(modelname);
				pmodel.Request(10000);
				if (pmodel.IsValid && pmodel.IsInCdImage)
				{
					// Blocks the script, polling every 50 ms, until the model is loaded.
					while (!pmodel.IsLoaded)
						Wait(50);
					Prop prop = World.CreateProp(pmodel, pos, rot, false, false);
					prop.FreezePosition = true;
					prop.HasCollision = false;
					temprop = prop;
				}
			}
			proanimi2 = proanim2;
			panimi2 = panim2;
			simpleanim = 0;
		}
	}
}
