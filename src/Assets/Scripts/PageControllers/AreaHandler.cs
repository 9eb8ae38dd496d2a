/*
 * Turns one page area definition into an invisible, clickable rectangle. Init sizes a collider and
 * a sprite from the definition's rect, makes itself the current handler of the scene's
 * AreaTypePanel and routes mouse events to HandleArea. HandleArea ignores input while a level
 * loads or mouse events are blocked, darkens the area on enter or over and clears it on exit. A
 * click destroys the area when it has no page number; otherwise it raises OnGameCLick or
 * OnImageClick with a sheet number and a 1-based index.
 */
using UnityEngine;
using EduUtils.Events;
using UnityEngine.Events;

public class AreaHandler : MonoBehaviour {

    public SpriteRenderer areaRenderer;
    public BoxCollider2D areaCollider;
    public Sprite areaSprite;

    public event UnityAction OnAreaDestroy;
    public event UnityAction<int, int> OnImageClick;
    public event UnityAction<string, string, string> OnGameCLick;

    /// <summary>
    /// Never assigned, so it stays 0: exit and click make the overlay fully transparent again.
    /// </summary>
    private readonly float defaultAlpha;
    private readonly float overAlpha = 0.2f;

    private const string sortingLayer = "layer5";
    private const string texturePath = "Draw/rect";

    private PageAreaDefinition areaDefinition;
    private AreaTypePanel infoPanel;

    private int pageNumber;
    private int indexOnPage;

    /// <summary>
    /// A pageNumber of -1 marks an area that destroys itself on click. indexOnPage is stored plus
    /// one, so array index 0 becomes 1.
    /// </summary>
    public void Init(PageAreaDefinition areaDefinition, int pageNumber = -1, int indexOnPage = -1) {
        this.pageNumber = pageNumber;
        this.areaDefinition = areaDefinition;
        this.indexOnPage = indexOnPage + 1;
        infoPanel = FindObjectOfType<AreaTypePanel>();

        areaCollider = gameObject.AddComponent<BoxCollider2D>();
        areaCollider.size = areaDefinition.area.size;
        transform.position = areaDefinition.area.position;

        Texture2D texture = Resources.Load<Texture2D>(texturePath);
        // The source rect is the area size in pixels at 100 per world unit, which matches the
        // sprite's default pixels per unit. A 2 by 1.5 area uses a 200 by 150 region.
        Sprite sprite = Sprite.Create(texture,
            new Rect(0f, 0f, areaDefinition.area.width * 100f, areaDefinition.area.height * 100f),
            new Vector2(0.5f, 0.5f));

        areaRenderer = gameObject.AddComponent<SpriteRenderer>();
        areaRenderer.sprite = sprite;
        areaRenderer.sortingLayerName = sortingLayer;
        // Transparent black, and hover only changes alpha, so the highlight is black at 0.2 alpha.
        areaRenderer.color = Vector4.zero;
        // Each Init overwrites this, so the panel points at the last handler initialized.
        // HandleArea ignores that handler while DrawManager is enabled.
        infoPanel._areaHandler = this;

        gameObject.AddComponent<MouseEventSystem>().MouseEvent += HandleArea;
    }

    private void HandleArea(GameObject target, MouseEventType type) {
        if (EduUtils.Interface.Navigation.Navigator.getInstance().isLoading || PageController.Instance.blockMouseEvents) {
            return;
        }

        if (DrawManager.isEnabled && infoPanel._areaHandler == this) {
            return;
        }

        if (type == MouseEventType.ENTER || type == MouseEventType.OVER) {
            RenderOverlay(overAlpha);
        }
        if (type == MouseEventType.EXIT) {
            RenderOverlay(defaultAlpha);
        }
        if (type == MouseEventType.CLICK) {
            if (pageNumber == -1) {
                if (OnAreaDestroy != null) {
                    OnAreaDestroy();
                }
                Destroy(gameObject);
            } else {
                // Left areas get pageNumber + 1 and right areas pageNumber + 2, so page 4 gives 5
                // or 6.
                int _number = areaDefinition.side == PageSide.LEFT ? (pageNumber + 1) : (pageNumber + 2);
                if (areaDefinition.type == PageAreaType.GAME) {
                    if (OnGameCLick != null) {
                        OnGameCLick("Fisa" + _number + "Game" + indexOnPage, areaDefinition.leftImage, areaDefinition.rightImage);
                    }
                }
                else {
                    if (OnImageClick != null) {
                        OnImageClick(_number, indexOnPage);
                    }
                }

                RenderOverlay(defaultAlpha);
            }
        }
    }

    private void RenderOverlay(float alpha) {
        Color _color = areaRenderer.color;
        _color.a = alpha;
        areaRenderer.color = _color;
    }
}
