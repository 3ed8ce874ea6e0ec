/*
 * Captures an Animator's current state on each layer, plus its non-trigger parameters, into an
 * AnimatorSavePoint and later replays them. SetSavePoint clears the save point first. It then
 * records one AnimatorStateInfo per layer and stores only the parameters whose current values
 * differ from the controller defaults, keyed by name in typed dictionaries. ResetToSavePoint
 * writes back the stored values and sets every other int, float and bool to its default. It then
 * plays each layer's saved state at its saved normalized time. Start creates the save point and
 * must run before either call, and ResetToSavePoint needs a prior SetSavePoint.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one snapshot: the state list is indexed by layer, and the dictionaries hold only values
/// that differed from their defaults.
/// </summary>
public class AnimatorSavePoint
{
	public AnimatorSavePoint()
	{
		animatorStateInfos = new List<AnimatorStateInfo>();
		boolDictionary = new Dictionary<string, bool>();
		floatDictionary = new Dictionary<string, float>();
		intDictionary = new Dictionary<string, int>();
	}

	public void Clear()
	{
		animatorStateInfos.Clear();
		boolDictionary.Clear();
		floatDictionary.Clear();
		intDictionary.Clear();
	}

	//save poiint varriables
	public List<AnimatorStateInfo> animatorStateInfos = new List<AnimatorStateInfo>();
	public AnimatorControllerParameter[] animatorParamaters;

	public Dictionary<string, bool> boolDictionary = new Dictionary<string, bool>();
	public Dictionary<string, float> floatDictionary = new Dictionary<string, float>();
	public Dictionary<string, int> intDictionary = new Dictionary<string, int>();


}

[RequireComponent(typeof(Animator))]
public class AnimatorReset : BaseReset
{
	public Animator anim;
	AnimatorSavePoint savePoint;

	public bool called = false;

	void Start()
	{
		if (anim == null)
		{ anim = GetComponent<Animator>(); }

		savePoint = new AnimatorSavePoint();
	}

	public override void SetSavePoint()
	{
		// Clearing first keeps a repeated save from adding keys again, which Dictionary.Add would
		// reject with an exception.
		savePoint.Clear();

		//save for each layer of animation state
		int animationLayers = anim.layerCount;
		for (int i = 0; i < animationLayers; i++)
		{
			// Entry i matches layer i, which ResetToSavePoint relies on when it passes i to Play.
			savePoint.animatorStateInfos.Add(anim.GetCurrentAnimatorStateInfo(i));
		}

		//save each parmaeter in the parameter array
		savePoint.animatorParamaters = anim.parameters;
		for (int i = 0; i < savePoint.animatorParamaters.Length; i++)
		{
			AnimatorControllerParameter curParam = savePoint.animatorParamaters[i];

			//do things based on the curparam type
			switch (curParam.type)
			{
				// Triggers are neither stored nor restored.
				case AnimatorControllerParameterType.Trigger:
					break;

				case AnimatorControllerParameterType.Int:
					// Example: an int with default 0 that is currently 3 is stored as name to 3,
					// while one still at 0 is left out and later restored from its default.
					if (anim.GetInteger(curParam.name) != curParam.defaultInt)
					{
						savePoint.intDictionary.Add(curParam.name, anim.GetInteger(curParam.name));
					}
					break;

				case AnimatorControllerParameterType.Float:
					if (anim.GetFloat(curParam.name) != curParam.defaultFloat)
					{
						savePoint.floatDictionary.Add(curParam.name, anim.GetFloat(curParam.name));
					}
					break;

				case AnimatorControllerParameterType.Bool:
					if (anim.GetBool(curParam.name) != curParam.defaultBool)
					{
						savePoint.boolDictionary.Add(curParam.name, anim.GetBool(curParam.name));
					}
					break;
			}
		}
	}

	public override void ResetToSavePoint()
	{
		//first restore all of the paramaters
		for (int i = 0; i < savePoint.animatorParamaters.Length; i++)
		{
			AnimatorControllerParameter curParam = savePoint.animatorParamaters[i];
			// A name is looked up in the bool, float and int dictionaries in that order.
			if (savePoint.boolDictionary.ContainsKey(curParam.name))
			{
				anim.SetBool(curParam.name, savePoint.boolDictionary[curParam.name]);
			}
			else if (savePoint.floatDictionary.ContainsKey(curParam.name))
			{
				anim.SetFloat(curParam.name, savePoint.floatDictionary[curParam.name]);
			}
			else if (savePoint.intDictionary.ContainsKey(curParam.name))
			{
				anim.SetInteger(curParam.name, savePoint.intDictionary[curParam.name]);
			}
			else
			{
				//set to their defaults
				switch (curParam.type)
				{
					case AnimatorControllerParameterType.Trigger:
						break;

					// A parameter that is not stored held its default at save time, so writing the
					// default reproduces the saved value.
					case AnimatorControllerParameterType.Int:
						anim.SetInteger(curParam.name, curParam.defaultInt);
						break;

					case AnimatorControllerParameterType.Float:
						anim.SetFloat(curParam.name, curParam.defaultFloat);
						break;

					case AnimatorControllerParameterType.Bool:
						anim.SetBool(curParam.name, curParam.defaultBool);
						break;
				}
			}
		}

		//now restore each animation state
		int animationLayers = anim.layerCount;
		for (int i = 0; i < animationLayers; i++)
		{
			// Parameters are set before the states are played, and the layer count is read again
			// here, so it must not exceed the number of saved entries.
			anim.Play(savePoint.animatorStateInfos[i].shortNameHash, i, savePoint.animatorStateInfos[i].normalizedTime);
		}
	}
}
