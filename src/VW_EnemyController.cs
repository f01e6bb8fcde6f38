using UnityEngine;

public class VW_EnemyController : MonoBehaviour
{
    public float Speed = 2;
    public float XToDie = 50;

    private Transform _thisTransform;

    // Use this for initialization
    void Start()
    {
        _thisTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        _thisTransform.position += _thisTransform.right*-1f*Speed*Time.deltaTime;
        if (Mathf.Abs(_thisTransform.position.x) > XToDie)
        {
            VW_Spawner.Destroy(this.gameObject);
        }
    }
}
