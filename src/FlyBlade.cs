/*
 * Moves a blade steadily toward the player's side along one axis while it swings back and forth
 * along the other around its starting coordinate. Awake keeps the inspector values, OnEnable
 * restores them and picks the travel sign, Start records the swing centre, and Update applies both
 * motions each frame.
 */
using UnityEngine;

[System.Serializable]
public class FlyBlade : MonoBehaviour {
	
		public bool vertical;
		public float velocityX;
		public float velocityY;
		
		public float crista;
		
		[HideInInspector]public float origem;
		[HideInInspector]public float player;
		
		[HideInInspector]public Transform myTransform;
		[HideInInspector]public float originalCrista;
		
		[HideInInspector]public float originalVelX;
		[HideInInspector]public float originalVelY;
		
		public virtual void Awake() {
			
			originalCrista = crista;
			originalVelX = velocityX;
			originalVelY = velocityY;
			
		} ///variaveis recebidas
		
		public virtual void OnEnable() {
			velocityX = originalVelX;
			velocityY = originalVelY;
			crista = originalCrista;
			
			if(vertical) {
				player = GameObject.FindWithTag ("Player").transform.position.x;
				// Mathf.Sign returns 1 for zero, so a player at exactly the same x sends the blade
				// positive.
				velocityX = Mathf.Sign(player - transform.position.x) * Mathf.Abs(velocityX);
			}
			
			else {
				player = GameObject.FindWithTag ("Player").transform.position.y;
				velocityY = Mathf.Sign(player - transform.position.y) * Mathf.Abs(velocityY);
			}
		}
		
		public virtual void Start () {
			
			myTransform = transform;
			
			origem = transform.position.x;
			if(vertical)
				origem = transform.position.y;
			
		} ///InitVars
		
		public virtual void Update() {
			
			if(vertical) {
				
				myTransform.position = new Vector3(myTransform.position.x + velocityX * Time.deltaTime, myTransform.position.y, myTransform.position.z);
			
				// Lerp closes a fraction |velocityY| * deltaTime of the remaining gap, e.g. 2
				// units/s at 0.02 s moves 4% per frame, easing into the target.
				myTransform.position = new Vector3(myTransform.position.x, Mathf.Lerp(myTransform.position.y, origem + crista, Mathf.Abs(velocityY) * Time.deltaTime), myTransform.position.z);
				// Within 0.5 of the target the target jumps to the opposite side, swinging between
				// origem - crista and origem + crista.
				if(Mathf.Abs(myTransform.position.y - (origem + crista)) < 0.5f)
					crista = -crista;
				
			} else {
			
				myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y + velocityY * Time.deltaTime, myTransform.position.z);
			
				myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x, origem + crista, Mathf.Abs(velocityX) * Time.deltaTime), myTransform.position.y, myTransform.position.z);
				if(Mathf.Abs(myTransform.position.x - (origem + crista)) < 0.5f)
					crista = -crista;
			
			}
			
		} ///Update
	
}
