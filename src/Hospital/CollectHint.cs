/*
 * Hint that leads the player to something ready to pick up. Created from a UI collectable, it
 * stands for a coin or a medicine. Created from a medicine, it stands for a production machine or
 * a probe table holding it. Init enables the hint only while storage has room for one more unit of
 * the right kind. For probe tables, GetHintRotatable looks for a table that is ready to collect
 * the hint's medicine.
 */
using System.Collections.Generic;
using UnityEngine;
using Hospital;

namespace Hospital
{
	[System.Serializable]
	public class CollectHint : Hint
	{
		public bool isMachine = false;
		public bool isForTank=false;
		public bool isCollectable = false;
		public MedicineRef medicine;

		private ProbeTable hintProbe;

		public CollectHint (SimpleUI.Collectable currentCollectable, string activeObjectTag)
		{
			isCollectable = true;
			if (currentCollectable != null)
			{
				// The item counts as a coin only when its icon is the same sprite as the gift
				// system's first particle sprite. Any other sprite is treated as a medicine.
				if (currentCollectable.icon.sprite == ReferenceHolder.Get ().giftSystem.particleSprites [0])
				{
					//IS A COIN
					this.activeObjectTag = activeObjectTag;
					hintType = HintType.CoinWaitingForGet;
					this.hintName = string.Empty;
					SetPriority(hintType);
				}
				else
				{
					//IS A MEDICINE
					this.activeObjectTag = activeObjectTag;
					hintType = HintType.MedicineWaitingForGet;
					// For medicine collectables, the tag passed in is a doctor tag, and it is
					// mapped to a medicine key.
					this.hintName = GetElixirNameForDoctor(activeObjectTag);
					SetPriority(hintType);
				}

			}
			else
			{
				Debug.LogError ("Collectable hint null");
			}
		}

		public CollectHint(MedicineRef medicine)
		{
			this.isCollectable = false;
			this.medicine = medicine;
			MedicineDatabaseEntry medEntry = ResourcesHolder.Get().GetMedicineInfos(medicine);
			if(medEntry!=null)
			{
				if(medEntry.producedIn!=null)
				{
					activeObjectTag = medEntry.producedIn.Tag;
				}
				this.hintName = medEntry.Name;
				isForTank = this.medicine.IsMedicineForTankElixir();
			}
			// The tag "ProbTab" marks a probe table. Any other tag, including an empty one left
			// when the medicine has no producer, is treated as a machine.
			if(activeObjectTag == "ProbTab")
			{
				isMachine = false;
				hintType = HintType.ProbeTableWaitingForCollect;
			}
			else
			{
				isMachine = true;
				hintType = HintType.MedicineWaitingForGet;
			}
			SetPriority(hintType);
		}
			
		public override bool Init()
		{
			if(hintType == HintType.ProbeTableWaitingForCollect)
			{
				List<ProbeTable> allProbeTables = Hospital.HospitalAreasMapController.Map.allProbeTableOnMap;
				// With no probe tables on the map, the hint is disabled and Init reports failure.
				if(allProbeTables!=null && allProbeTables.Count>0)
				{
					// Tank medicines need one free slot in tank storage, and all others need one
					// in elixir storage.
					if (isForTank && GameState.Get ().CanAddAmountForTankStorage (1))
					{
						isEnable = true;
					}
					else if(!isForTank && GameState.Get().CanAddAmountForElixirStorage(1)) 
					{
						isEnable = true;
					}
					else 
					{
						isEnable = false;
					}					
					return true;
				}
				isEnable = false;
				return false;
			}
			else if(hintType == HintType.MedicineWaitingForGet)
			{
				if(isForTank && GameState.Get().CanAddAmountForTankStorage(1))
				{
					isEnable = true;
				}
				else if(!isForTank && GameState.Get().CanAddAmountForElixirStorage(1)) 
				{
					isEnable = true;
				}
				else 
				{
					isEnable = false;
				}					
				return true;
			}
			// Coin hints fall through to here and are always enabled.
			isEnable = true;

			return true;
		}
        
		public override RotatableObject GetHintRotatable()
		{
			if(activeObjectTag == "ProbTab")
			{
				// The first matching table found is cached and returned on later calls, without
				// checking again whether it is still ready.
				if (hintProbe == null)
				{
					hintProbe = GetReadyToCollectProbeTableWithMedicine(medicine);
				}
				return hintProbe;
			}
			else
			{
				return base.GetHintRotatable ();
			}
		}

		private ProbeTable GetReadyToCollectProbeTableWithMedicine(MedicineRef med)
		{
			List<ProbeTable> tables = HospitalAreasMapController.Map.allProbeTableOnMap;
			if (tables != null && tables.Count > 0)
			{
				for(int i=0; i<tables.Count; i++)
				{
					// Returns the first table in map order that is ready to collect and produced
					// this medicine. Returns null if there is none.
					if (tables[i].IsReadyToCollect () && tables[i].producedElixir == med)
					{
						return tables[i];
					}
				}
			}
			return null;
		}


		public static bool operator == (CollectHint a, CollectHint b)
		{
			if (System.Object.ReferenceEquals (a, b))
			{
				return true;
			}
			
			//One is null:
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}
			
			if (a.hintType == b.hintType)
			{
				// Collectable hints match by tag, and medicine hints match by medicine. A
				// collectable and a non-collectable never match.
				if ((a.isCollectable && b.isCollectable && a.activeObjectTag == b.activeObjectTag) 
				    || (!a.isCollectable && !b.isCollectable && a.medicine==b.medicine))
				{
					return true;
				}
			}
			return false;
		}
		
		public static bool operator != (CollectHint a, CollectHint b)
		{
			return !(a == b);
		}
	}
}
