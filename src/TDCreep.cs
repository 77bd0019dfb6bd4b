/*
 * Moves one pooled enemy along a Path. Reset places it on the first node and sets its life, speed
 * and boss scaling, then Update turns and moves it toward the next node each frame, advancing once
 * close. Hit lowers life and rescales the bar; life reaching zero calls Die, which counts the
 * kill, pays resources, spawns a death effect and hands the creep back to its ObjectPool. Freeze,
 * UnfreezeOverTime and Update share the speed, animation speed and tint state to slow, stop and
 * restore the creep.
 */
using UnityEngine;
using System.Collections;

public class TDCreep : MonoBehaviour {
	/// <summary>
	/// Shared by all creeps and raised only by a killed Die; DataManager.Score reads it.
	/// </summary>
	public static int deadCreepCount;

	public int ID;
	public enum Type {
		Dragoon,
		Enigma,
		Fire,
		Ice,
		Piglit,
		Samur,
        Portal
	}
	public Type type;

	public DataStorage.MobCreep creep;
    public DataStorage.MobType mobType;
	public TDBuildBarTime timeBar;
	public Transform origin;
    public ParticleSystem dieEff;

    public Animation animations;
	public AnimationClip animWalk;
	public Renderer[] meshs; 
	public TDWave wave;

	public Vector3 triggerPoint;
	/// <summary>
	/// Reset takes the next ID from here with a post-increment, so the first creep gets 0.
	/// </summary>
	public static int creepCount = 0;

	private bool _isVisible = true;
	public bool isVisible {
		get {
			return _isVisible;
		}
		set {
			_isVisible = value;
			// SetActive is called only when the active state actually differs.
			if(value != this.gameObject.activeSelf)
				this.gameObject.SetActive(value);
		}
	}

	private Path _pathToFollow;
	public Path pathToFollow {
		get {
			return _pathToFollow;
		}
		set {
			_pathToFollow = value;
		}
	}

	private bool _isAlive;
	public bool isAlive {
		get {
			return _isAlive;
		}
		set {
			// Renderers and collider follow this flag together, so a dead creep is hidden and gets
			// no collider events.
			_isAlive = value;
            EnableMeshes(value);
			this.collider.enabled = value;
		}
	}

	public float life {
		get {
			return creep.life.current;
		}
		set {
			creep.life.current = value;
			// Die runs only when life is set to exactly 0 while still alive, so a second zero does
			// not run it again.
			if(value == 0 && isAlive){
			    Die ();
            }
		}
	}

	protected float startLife = -1;
	private float startSpeed = -1;
	private bool isMoving;
	private int indexNode;

	public ObjectPool poolRef;
	public LevelManager managerRef;

	public void Hit(int _damage) {
		float tp;
		// Damage of at least the remaining life ends the creep. Otherwise the bar target is the
		// remaining share: with startLife 10, life 10 and damage 4, life becomes 6 and tp is 0.6 ×
		// MAX.
		if(_damage >= life){
			tp = 0;
			life = 0;
		}else{
			life -= _damage;
            tp = life * timeBar.MAX / startLife;
		}
		timeBar.RescaleBar(0.2f, tp);
	}

	private bool canInc;
	private float _altitude;
	public float altitude {
		get {
			return _altitude;
		}
		set {
			_altitude = value;
		}
	}

	private float triggerPointY;
	private bool oneStart;

	private bool _isAttacked = true;
	public bool isAttacked{
		get{
			return _isAttacked;
		}
		set{
			_isAttacked = value;
		}
	}

	private bool canUnfreeze;
	private float attackedTime;
	private Color startColor;
	private Color freezeColor;
	public virtual void Reset(){
		ID = creepCount++;
		isVisible = true;
		isAlive = true;
		timeBar.Reset();
		startColor = Color.white;
		freezeColor = Color.blue;

        // startLife is captured after life is set, and SetBossCreep then doubles both, so the bar
        // fraction stays right for bosses.
        life = DataStorage.Instance.LifeCreep;
		startLife = life;

		Unfreeze();

		// The creep starts on node 0, and indexNode 1 makes node 1 its first target; _pathToFollow
		// must be set before Reset.
		this.transform.position = _pathToFollow.nodes[0].transform.position;
		this.transform.rotation = _pathToFollow.nodes[0].transform.rotation;
		indexNode = 1;
		this.transform.localScale = Vector3.one;
		creep.baseDamage = 1;
		isMoving = true;
		animWalk.wrapMode = WrapMode.Loop;

        if (mobType == DataStorage.MobType.Boss)
        {
            SetBossCreep();
        }

	}

	public void MakeDamage(){
		DataStorage.Instance.CurrentLevel.townLife.current -= creep.baseDamage;
		// Town life is clamped so it never goes below 0.
		if(DataStorage.Instance.CurrentLevel.townLife.current <= 0) {
            DataStorage.Instance.CurrentLevel.townLife.current = 0;
		}
			
		// The creep reached the town, it was not killed: no score and no reward.
		Die(false);
	}

	public void SetMeshesTexture(Texture2D _texture){
		foreach(Renderer e in meshs)
			e.material.mainTexture = _texture;
	}

	private void SetBossCreep(){
		// With LifeCreep 10, a boss gets life 20, startLife 20, double size and 5 damage.
		int _factor = 2;
        this.transform.localScale = Vector3.one * _factor;
		creep.life.current *= _factor;
		startLife *= _factor;
		creep.baseDamage = 5;
	}

	public void UnfreezeOverTime() {
		if (isAlive) {
			StartCoroutine ("DelayFreeze");
		}
	}

	public void Freeze() {
		// Ice and Samur creeps are immune to slowing.
		if (type == Type.Ice || type == Type.Samur) {
			return;
		}
		_isAttacked = true;
		// Update calls Unfreeze 0.5 seconds after this time.
		attackedTime = Time.time;

		creep.speed = 0.5f;
		animations[animWalk.name].speed = 0.5f;
	}

	/// <summary>
	/// After 0.1 seconds the creep stops completely; canUnfreeze then lets Update ramp its speed
	/// back.
	/// </summary>
	private IEnumerator DelayFreeze(){
		yield return new WaitForSeconds (0.1f);
		creep.speed = 0;
		animations [animWalk.name].speed = 0;
		canUnfreeze = true;
	}

	private void Unfreeze(){
		_isAttacked = false;
		animations[animWalk.name].speed = 1;
		canUnfreeze = false;
		startSpeed = 1;
		creep.speed = 1;
		foreach(Renderer e in meshs)
			iTween.ColorUpdate (e.gameObject, iTween.Hash("color", startColor, "time", 1.5f));
	}

	public void Stop(){
		isMoving = false;
		animations[animWalk.name].speed = 0;
	}

	protected virtual void Update () {
		// Nothing moves when stopped or dead, or once indexNode has passed the last node.
		if(!isMoving || !isAlive || indexNode == _pathToFollow.nodes.Length) return;

		Transform nodeTarget = _pathToFollow.nodes[indexNode].transform;
		float dist = 0f;

		if(canUnfreeze){
			if(creep.speed < startSpeed){
				// Speed rises by startSpeed/200 per frame, so going from 0 back to 1 takes 200
				// frames.
				creep.speed += startSpeed / 200f;
                animations[animWalk.name].speed += 1f * Time.deltaTime;
			} else
				canUnfreeze = false;
		}

		if(_isAttacked){
			if(attackedTime + 0.5f < Time.time)
				Unfreeze();

			// The tint tween is started only while the first mesh's color differs from the target.
			if(meshs[0].material.color != freezeColor){
				foreach(Renderer e in meshs)
					iTween.ColorUpdate (e.gameObject, iTween.Hash("color", freezeColor, "time", 1.5f));
			}
		}else{
			if(meshs[0].material.color != startColor){
				foreach(Renderer e in meshs)
					iTween.ColorUpdate (e.gameObject, iTween.Hash("color", startColor, "time", 1.5f));
			}
		}

		triggerPointY = this.transform.GetComponent<BoxCollider>().size.y / 2;
        triggerPoint = this.transform.localPosition + new Vector3(0, triggerPointY, 0);

		this.transform.rotation = LookAtNode(nodeTarget, Time.deltaTime * creep.speed);
        this.transform.Translate(Vector3.forward * Time.deltaTime * creep.speed);
		// Height is pinned to _altitude after each move.
		this.transform.position = new Vector3(this.transform.position.x, _altitude, this.transform.position.z);

        dist = (nodeTarget.position + new Vector3(0, _altitude, 0) - this.transform.position).sqrMagnitude;
		// The distance is squared, so the next node is taken within about 0.71 units.
		if(dist < 0.5f) 
			indexNode++;
		
	}

	private Quaternion LookAtNode(Transform _target, float _time){
		Vector3 dir = (_target.transform.position - this.transform.position);

        Quaternion currentLook = this.transform.rotation;
		Quaternion targetLook = Quaternion.LookRotation(dir, Vector3.up);
		// Only the y and w parts are kept, so the creep turns about the vertical axis.
		targetLook = new Quaternion(0, targetLook.y, 0, targetLook.w);

		return Quaternion.Slerp(currentLook, targetLook, _time * 2);		
    }

	public virtual void Die(bool killed = true){
		isAlive = false;
		if(killed) deadCreepCount++;

		ParticleSystem pe = Instantiate(dieEff, this.transform.position + new Vector3(0, 0.2f, 0), this.transform.rotation) as ParticleSystem;
		// The sound name comes from the type, so Type.Fire plays "fire_die".
		SoundStorage.Instance.PlayEffect(type.ToString().ToLower() + "_die", pe.gameObject);
		pe.transform.parent = managerRef.poolEffRef.transform;

		// Only a killed creep pays. Reward grows 0.05 per wave; on wave 10 a normal creep gives 1.5
		// and a boss 5.5.
		float multiplier = TDWave.waveCount;
        if (killed && mobType == DataStorage.MobType.Boss)
        {
            DataStorage.Instance.AddToResource(5 + multiplier * 0.05f);
        } else if (killed) {
            DataStorage.Instance.AddToResource(1 + multiplier * 0.05f);
        }

		// The creep goes back to the pool before it is hidden.
		poolRef.Add(this.transform);
		isVisible = false;
	}

	void OnDrawGizmos(){
		// Draws the same trigger point that Update computes, as a sphere of radius 0.05.
		triggerPointY = this.transform.GetComponent<BoxCollider>().size.y / 2;
        triggerPoint = this.transform.localPosition + new Vector3(0, triggerPointY, 0);
		Gizmos.DrawSphere (triggerPoint, 0.05f);
	}

	private void EnableMeshes(bool _state)
	{
		foreach(Renderer e in meshs)
		{
			e.enabled = _state;
		}
	}

	void OnMouseDown(){
		Debug.Log("wave: " + wave.index + " - type: " + type + " - life: " + life);
	}
}
