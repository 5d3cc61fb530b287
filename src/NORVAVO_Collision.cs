using UnityEngine;

public class NORVAVO_Collision : MonoBehaviour {

	void OnTriggerEnter (Collider collider)
    {
        // Crouching blocks all trigger damage; the root object must carry a NORVAVOController.
        if (gameObject.transform.root.GetComponent<NORVAVOController>().GetState() != NORVAVOController.CharacterState.Crouch)
            gameObject.transform.root.SendMessage("ApplyDamage", collider);

    }
	
	
}
