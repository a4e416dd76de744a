/*
 * Serves as a base MonoBehaviour whose empty virtual Finished callbacks let a subclass be told
 * when a narration, notice, talk, event or other step it started has ended; most of them hand back
 * the queue index the caller supplied. It also adds two logging helpers and a way to destroy its
 * own GameObject.
 */
using UnityEngine;

public class Module : MonoBehaviour{

	public virtual void FinishedAnimation(int queue_index){}
	public virtual void FinishedRead(){}
	public virtual void FinishedNarration(Data.eEVENT events, int queue_index){}
	public virtual void FinishedEffectCharacterReg(Character ch,int queue_index){}
	public virtual void FinishedEffectItemReg(Data.eITEM item,int queue_index){}
	public virtual void FinishedTriggerRoute(int queue_index){}
	public virtual void FinishedNotice(Notice.eTYPE type,int queue_index){}
	public virtual void FinishedEvent(Data.eEVENT events, int queue_index){}
	public virtual void FinishedSpecificPrefab(SpecificPrefab sp){}
	public virtual void FinishedCameraEffect(int queue_index){}
	public virtual void FinishedTalk(Data.eEVENT events, int queue_index){}

	/// <summary>
	/// When WebMediator.no_native is set, StackFrame(1) names the method that called Log. The t:
	/// suffix is only the current millisecond (0 to 999), not a full timestamp. Otherwise only the
	/// object name prefixes the message.
	/// </summary>
	public void Log(object message){
		if(WebMediator.no_native){
			System.Diagnostics.StackFrame sf = new System.Diagnostics.StackFrame(1);
			System.Reflection.MethodBase mb = sf.GetMethod();
			Debug.Log(gameObject.name + " : " + mb.Name + " --- " + message + " t:" + System.DateTime.Now.Millisecond);
		}else{
			Debug.Log(gameObject.name + " : " + message);
		}
	}

	/// <summary>
	/// Same as Log, but StackFrame(2) skips one more frame, so it names the caller's caller; a
	/// helper that wraps Log2 then reports where it was itself invoked from.
	/// </summary>
	public void Log2(object message){
		if(WebMediator.no_native){
			System.Diagnostics.StackFrame sf = new System.Diagnostics.StackFrame(2);
			System.Reflection.MethodBase mb = sf.GetMethod();
			Debug.Log(gameObject.name + " : " + mb.Name + " --- " + message + " t:" + System.DateTime.Now.Millisecond);
		}else{
			Debug.Log(gameObject.name + " : " + message);
		}
	}

	public void DestroySelf(){
		Destroy(gameObject);
	}

}
