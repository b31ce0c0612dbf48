/*
 * Acts as a pickup that can spin about Y. When the player's collider enters its trigger, it adds
 * one to the matching collectable counter in GameInfo, notifies PlayerController and
 * ObjectivesManager, and destroys itself. The object's name, minus its last seven characters, is
 * matched against the string constants to choose the counter. Touching the BehindScientist layer
 * destroys it without counting.
 */
using UnityEngine;

public class Collectables : MonoBehaviour {

    /// <summary>
    /// SetCollectablesCount matches these strings case-sensitively. Several differ from their
    /// identifier (Claws is "Claw"), and the string, not the identifier, must equal the object's
    /// name.
    /// </summary>
    private const string MicroChip = "Microchip";
    private const string RobotEye = "RobotEye";
    private const string RobotHand = "RobotHand";
    private const string RobotHead = "RobotHead";
    private const string Wheel = "Wheel";
    private const string Bone = "Bone";
    private const string Claws = "Claw";
    private const string Egg = "Egg";
    private const string FootPrints = "FootPrints";
    private const string Tooth = "Tooth";
    private const string BodyArmor = "BodyArmour";
    private const string RomanHelmet = "RomanHelmet";
    private const string RomanShield = "RomanShield";
    private const string Sandal = "Sandal";
    private const string Sword = "Sword";
    private const string PoliceBadge = "PoliceBadge";
    private const string PoliceBat = "PoliceBat";
    private const string PoliceCap = "PoliceCap";
    private const string PoliceHandCuffs = "Policehandcuffs";
    private const string PoliceStar = "PoliceStar";
    private const string DwarfAxe = "DwarfAxe";
    private const string DwarfCrossBow = "DwarfCrossbow";
    private const string DwarfHammar = "DwarfHammer";
    private const string DwarfHelmet = "DwarfHelmet";
    private const string DwarfShield = "DwarfSheild";


    /// <summary>
    /// m_speed is in degrees per frame, not per second.
    /// </summary>
    public bool m_RotateObject;
    float m_yRotation;
    public float m_speed;

    int playerLayer;
    int behindScientistLayer;
	void Start () {
        // NameToLayer returns -1 for an unknown layer name, and a GameObject's layer is never -1,
        // so a missing layer never matches.
        playerLayer = LayerMask.NameToLayer("Player");
        behindScientistLayer = LayerMask.NameToLayer("BehindScientist");

        // m_yRotation is still zero here, so this resets the local rotation to (0, 0, 0) and
        // replaces any rotation set when the object was placed.
        transform.localEulerAngles = new Vector3(0, m_yRotation, 0);
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(m_RotateObject)
        {
            rotateObject();
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // Counting happens before the objective check, so ObjectivesManager sees the new total.
        if( other.gameObject.layer == playerLayer)
        {
            PlayerController.instance.collectableCollected();
            // Strips the seven-character "(Clone)" suffix Unity adds to instantiated objects, so
            // "RobotEye(Clone)" becomes "RobotEye". A name shorter than seven characters makes
            // Substring throw.
            SetCollectablesCount(gameObject.name.Substring(0, gameObject.name.Length - 7));
            ObjectivesManager.Instatnce.checkCollectablesObjectiveStatus();
            Object.Destroy(gameObject);
        }
        // A pickup that reaches the BehindScientist layer is removed without being counted.
        if(other.gameObject.layer == behindScientistLayer)
        {
            Object.Destroy(gameObject);
        }
        
    }

    void SetCollectablesCount(string nameOfCollactedItem)
    {

        MyDebug.Log(" #### nameOfCollactedItem ::   " + nameOfCollactedItem);
        // Each case reads the GameInfo counter and writes it back plus one. A name matching no
        // constant changes nothing.
        switch (nameOfCollactedItem)
        {
            case MicroChip:
                GameInfo.Instance().setMircoChip(GameInfo.Instance().getMicrochip() + 1);
                MyDebug.Log(" #### nameOfCollactedItem ::   " + nameOfCollactedItem + "  inside case ");
                break;
            case RobotEye:
                GameInfo.Instance().setRobotEye(GameInfo.Instance().getRobotEye()+1);
                break;
            case RobotHand:
                GameInfo.Instance().setRobotHand(GameInfo.Instance().getRobotHand()+1);
                break;
            case RobotHead:
                GameInfo.Instance().setRobotHead(GameInfo.Instance().getRobotHead()+1);
                break;
            case Wheel:
                GameInfo.Instance().setWheel(GameInfo.Instance().getWheel() + 1);
                break;
            case Bone:
                GameInfo.Instance().setBone(GameInfo.Instance().getBone() + 1);
                break;
            case Claws:
                GameInfo.Instance().setClaws(GameInfo.Instance().getClaws() + 1);
                break;
            case Tooth:
                GameInfo.Instance().setTooth(GameInfo.Instance().getTooth() + 1);
                break;
            case FootPrints:
                GameInfo.Instance().setFootPrints(GameInfo.Instance().getFootPrints() + 1);
                break;
            case Egg:
                GameInfo.Instance().setEgg(GameInfo.Instance().getEgg() + 1);
                break;
            case PoliceBadge:
                GameInfo.Instance().setPoliceBadge(GameInfo.Instance().getPoliceBadge() + 1);
                break;
            case PoliceBat:
                GameInfo.Instance().setPoliceBat(GameInfo.Instance().getPoliceBat() + 1);
                break;
            case PoliceCap:
                GameInfo.Instance().setPoliceCap(GameInfo.Instance().getPoliceCap() + 1);
                break;
            case PoliceHandCuffs:
                GameInfo.Instance().setPoliceHandCuffs(GameInfo.Instance().getPoliceHandCuffs() + 1);
                break;
            case PoliceStar:
                GameInfo.Instance().setPoliceStar(GameInfo.Instance().getPoliceStar() + 1);
                break;
            case BodyArmor:
                GameInfo.Instance().setBodyArmor(GameInfo.Instance().getBodyArmor() + 1);
                break;
            case RomanHelmet:
                GameInfo.Instance().setRomanHelmet(GameInfo.Instance().getRomanHelmet() + 1);
                break;
            case RomanShield:
                GameInfo.Instance().setRomanShield(GameInfo.Instance().getRomanShield() + 1);
                break;
            case Sandal:
                GameInfo.Instance().setSandal(GameInfo.Instance().getSandal() + 1);
                break;
            case Sword:
                GameInfo.Instance().setSword(GameInfo.Instance().getSword() + 1);
                break;
            case DwarfAxe:
                GameInfo.Instance().setDwarfAxe(GameInfo.Instance().getDwarfAxe()+1);
                break;
            case DwarfCrossBow:
                GameInfo.Instance().setDwarfCrossBow(GameInfo.Instance().getDwarfCrossBow()+1);
                break;
            case DwarfHammar:
                GameInfo.Instance().setDwarfHammar(GameInfo.Instance().getDwarfHammar()+1);
                break;
            case DwarfHelmet:
                GameInfo.Instance().setDwarfHelmet(GameInfo.Instance().getDwarfHelmet()+1);
                break;
            case DwarfShield:
                GameInfo.Instance().setDwarfShield(GameInfo.Instance().getDwarfShield()+1);
                break;


        }
    }

    void rotateObject()
    {
        // Adds m_speed while the angle is below 360, then snaps to 0 on the next frame. With speed
        // 7 the angle runs 350, 357, 364, then 0.
        if(m_yRotation < 360)
        {
            m_yRotation = m_speed + m_yRotation;
        }
        else
        {
            m_yRotation = 0;
        }
        transform.localEulerAngles = new Vector3(0,m_yRotation,0);
    }
}
