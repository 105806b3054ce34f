using UnityEngine;

/// <summary>
/// Applies the saved SelectedPlayer skin. p_1[no] goes on material slot 2 and p_2[no] on slot 0, so
/// both arrays need at least five entries.
/// </summary>
public class PlayerMateriallHandler : MonoBehaviour
{
   public GameObject player_1;
    public Texture[] p_1;
    public Texture[] p_2;


    // Start is called before the first frame update
    void Start()
    {

        int no = PlayerPrefs.GetInt("SelectedPlayer");
        // Values 0 to 4 change textures; any other value keeps the defaults.
        if (no < 5)
        {
            if (no == 0)
            {
                // Renderer.materials returns instanced copies, so these textures affect only this
                // renderer.
                player_1.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = p_1[0];
                player_1.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = p_2[0];
            }
            if (no == 1)
            {
                player_1.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = p_1[1];
                player_1.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = p_2[1];
            }
            if (no == 2)
            {
                player_1.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = p_1[2];
                player_1.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = p_2[2];
            }
            if (no == 3)
            {
                player_1.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = p_1[3];
                player_1.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = p_2[3];
            }
            if (no == 4)
            {
                player_1.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = p_1[4];
                player_1.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = p_2[4];
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
