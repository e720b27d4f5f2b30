using UnityEngine;

//hooks up to medical chair and a scannable counter
//it behaves in a few different states, based on who is sitting on the chair, and what state they are in

public class UltraSoundMachine : ComponentContainer
{
	[SerializeField] private WorldSurface ConnectedChair;

    //seems fine to have a public animator instead of folders and components dealing with animations, at least for something like this
    //this might be fine to make public, I haven't found a case where we need to touch it, but it doesn't appear to cause problems either
    [SerializeField] private SagoEngine.MeshAnimator Animator;

    //anim frames for the varying states
        //pregnant people have 5 variations
        private const int PREGNANT_FRAMES_MIN = 1;
        /// <summary>
        /// The int Random.Range excludes its max, so pregnant patients get frames 1 to 5.
        /// </summary>
        private const int PREGNANT_FRAMES_MAX = 6;
        //baby and fantasy have 1 rarer frame each, and the rest have 1 basic frame
        private const int FANTASY_RARE_FRAME = 7;
        private const int BABY_RARE_FRAME = 8;
        private const int EMPTY_STOMACH_FRAME = 9;  

    private Character patient;
    private SaveState.SideWalkCategoryEnum patientCategory;
    private Life.TagBehaviour patientClothingTags;



    protected override void OnEnable()
	{
        ConnectedChair.OnAttachPost += OnAttach;
        ConnectedChair.OnDetachPost += OnDetach;

		base.OnEnable();
	}

	protected override void OnDisable()
	{
        ConnectedChair.OnAttachPost -= OnAttach;
        ConnectedChair.OnDetachPost -= OnDetach;

        base.OnDisable();
	}

	//use attachpost instead of postalign to reflect the change in pose
    private void OnAttach(ComponentContainer thing)
    {
        //cache of what's attached
        patient = thing as Character;

        if (patient == null)
        {
            // Frame 0 is the empty screen. Anything that is not a Character shows it.
            Animator.Jump(0);
            return;
        }

        //check if pregnant
        if (patient.MyClothingSpot != null && patient.MyClothingSpot.CurrentClothingObject != null)
        {
            // The clothing object must have an Item component.
            Clothing cloth = patient.MyClothingSpot.CurrentClothingObject.GetComponent<Item>().ClothingComponent;
            // Pregnancy is checked first, so a pregnant baby or fantasy character still gets a
            // pregnancy frame.
            if (cloth.ClothesTag == Clothing.ClothesTagEnum.Pregnant)
            {
                //we aren't showing a hand! :D
                Animator.Jump(Random.Range(PREGNANT_FRAMES_MIN, PREGNANT_FRAMES_MAX));
                return;
            }
        }

        //check if fantasy or baby
        patientCategory = patient.MySaveState.SideWalkCategory;
        // patientCategory is only updated when this check is reached, so it is not refreshed for
        // pregnant patients.
        if (patientCategory == SaveState.SideWalkCategoryEnum.Babies || patientCategory == SaveState.SideWalkCategoryEnum.FantasyCharacters)
        {
            //10% chance
            if (Random.value <= 0.1f)
            {
                int rareFrame = (patientCategory == SaveState.SideWalkCategoryEnum.Babies ? BABY_RARE_FRAME : FANTASY_RARE_FRAME);
                Animator.Jump(rareFrame);
            }
            else
            {
                Animator.Jump(EMPTY_STOMACH_FRAME);
            }
            return;
        }

        Animator.Jump(EMPTY_STOMACH_FRAME);
    }

    private void OnDetach(ComponentContainer thing)
    {
        Animator.Jump(0); //return an empty screen
    }

}
