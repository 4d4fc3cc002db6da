/*
 * On Start, spawns one LobbyItem per sprite name under this object and attaches each item to the
 * carousel and camera. The names come from the include list or from every sprite in the atlas, and
 * can be repeated twice over. The carousel is laid out once at the end if any children exist.
 */
using UnityEngine;

public class LobbyCreator : MonoBehaviour
{
    public Camera carouselCam;
    public UICarousel carousel;
    public UIAtlas atlas;
    public LobbyItem prefab;
    public bool useInclude;
    public string[] include;
    public bool doubleItems;

    private void Start()
    {
        CreateItems();
    }

    private void CreateItems()
    {
        int count = (useInclude) ? include.Length : atlas.spriteList.Count;
        int index = 0;
        if (doubleItems)
        {
            count *= 2;
        }
        
        for (int i = 0; i < count; i++)
        {
            LobbyItem item = NGUITools.AddChild(gameObject, prefab.gameObject).GetComponent<LobbyItem>();
            item.MCTiltAngle.cam = carouselCam;
            item.MCTiltAngle.carousel = carousel;
            item.MCDraggable.carousel = carousel;

            // Without doubling, the loop index maps straight onto the name list.
            index = i;
            if (doubleItems)
            {
                // With 3 names and doubling, count is 6 and the indices run 0,1,2,0,1,2.
                index = (useInclude) ? i % include.Length : i % atlas.spriteList.Count;
            }
            
            item.SetSprite((useInclude)?include[index] :atlas.spriteList[index].name);
        }

        // The check counts every child of this object, including any that were present before the
        // spawn.
        if (transform.childCount > 0)
        {
            RepositionCarousel();
        }
    }

    private void RepositionCarousel()
    {
        carousel.Reposition();
    }
}
