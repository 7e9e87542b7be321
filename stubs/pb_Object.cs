// Stand-in for the mesh-modelling library's pb_Object component: Verify only marks the mesh as
// verified, since no mesh is built here.
using UnityEngine;

public class pb_Object : MonoBehaviour
{
    public bool verified;

    public void Verify() => verified = true;
}
