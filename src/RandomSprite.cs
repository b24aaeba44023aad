/*
 * Shows one sprite from sprites, picked at random at Start; integer Random.Range excludes its
 * upper bound.
 */
using UnityEngine;

public class RandomSprite : MonoBehaviour
{
    public Sprite[] sprites;
    private SpriteRenderer spriteRender;
    void Start()
    {
        spriteRender = GetComponent<SpriteRenderer>();
        spriteRender.sprite = sprites[Random.Range(0, sprites.Length)];
    }

    void Update()
    {

    }
}
