/*
 * Checks sTween's move, rotate, delay, stop and repeated-move behaviour on a fresh GameObject for
 * each test, advancing the tween by hand with sTween.Simulate. In these calls the second argument
 * is the duration in seconds and the third is the delay. A zero duration therefore lands on the
 * target within the first simulated step.
 */
using UnityEngine;
using SharpUnit;
using System;

public class sTween_Test : TestCase
{
    GameObject obj;
    public sTween_Test()
    {
        
    }

    public override void SetUp()
    {
        obj = new GameObject("test");
    }

    public override void TearDown()
    {
        // Each test's object is destroyed so tweens from one test cannot act on the next.
        UnityEngine.Object.Destroy(obj);
    }

    [Test]
    public void TestMove()
    {
        Assert.AreEqual(obj.transform.position, Vector3.zero);
        sTween.moveTo(obj, 0, 0, Vector3.one);
        // With zero duration and zero delay, one 0.5 s step is enough to reach Vector3.one.
        sTween.Simulate(obj, 0.5f);
        Assert.AreEqual(obj.transform.position, Vector3.one);
    }

    [Test]
    public void TestMoveDelayed()
    {
        Assert.AreEqual(obj.transform.position, Vector3.zero);
        sTween.moveTo(obj, 0, 2, Vector3.one);
        // The 2 s delay holds the object at the origin after 0.5 s; after 2 more seconds (2.5 in
        // total) the move has happened.
        sTween.Simulate(obj, 0.5f);
        Assert.AreEqual(obj.transform.position, Vector3.zero);
        sTween.Simulate(obj, 2f);
        Assert.AreEqual(obj.transform.position, Vector3.one);
    }

    [Test]
    public void TestRotate()
    {
        Assert.AreEqual(obj.transform.rotation, Quaternion.identity);
        // Takes Euler angles x, y, z, so the result is compared with Quaternion.Euler(30, 0, 0).
        sTween.rotateTo(obj, 0, 0, 30, 0, 0);
        sTween.Simulate(obj, 0.5f);
        Assert.AreEqual(Quaternion.Euler(30, 0, 0), obj.transform.rotation);
    }

    [Test]
    public void TestRotateDelayed()
    {
        Assert.AreEqual(Quaternion.identity, obj.transform.rotation);
        sTween.rotateTo(obj, 0, 2, 30, 0, 0);
        sTween.Simulate(obj, 0.5f);
        Assert.AreEqual(Quaternion.identity, obj.transform.rotation);
        sTween.Simulate(obj, 2f);
        Assert.AreEqual(Quaternion.Euler(30, 0, 0), obj.transform.rotation);
    }

    [Test]
    public void TestMoveAndRotate()
    {
        Assert.AreEqual(Vector3.zero, obj.transform.position);
        Assert.AreEqual(Quaternion.identity, obj.transform.rotation);
        sTween.moveTo(obj, 0, 0, Vector3.one);
        // A move and a rotation on the same object run together; neither cancels the other.
        sTween.rotateTo(obj, 0, 0, 30, 0, 0);
        sTween.Simulate(obj, 0.5f);
        Assert.AreEqual(Vector3.one, obj.transform.position);
        Assert.AreEqual(Quaternion.Euler(30, 0, 0), obj.transform.rotation);
    }

    [Test]
    public void TestStop()
    {
        Assert.AreEqual(Vector3.zero, obj.transform.position);
        sTween.moveTo(obj, 0, 0, Vector3.one);
        // Stopping before any simulation cancels the pending move, so the object stays at the
        // origin.
        sTween.stop(obj);
        sTween.Simulate(obj, 2f);
        Assert.AreEqual(Vector3.zero, obj.transform.position);
    }

    [Test]
    public void TestDoubleMove()
    {
        Assert.AreEqual(obj.transform.position, Vector3.zero);
        sTween.moveTo(obj, 0.5f, 0, 2, 2, 2);
        // A second move on the same object overrides the first, so after 2 s the object is at
        // Vector3.one rather than (2, 2, 2).
        sTween.moveTo(obj, 0.5f, 0, Vector3.one);
        sTween.Simulate(obj, 2);
        Assert.AreEqual(obj.transform.position, Vector3.one);
    }

    [Test]
    public void TestImmediateDoubleMove()
    {
        Assert.AreEqual(obj.transform.position, Vector3.zero);
        sTween.moveTo(obj, 0, 0, 2, 2, 2);
        sTween.moveTo(obj, 0, 0, Vector3.one);
        sTween.Simulate(obj, 2);
        Assert.AreEqual(obj.transform.position, Vector3.one);
    }

    [Test]
    public void TestSameDoubleMove()
    {
        // The camera must sit at the fixed position for this view after 2 s.
        CameraControl.MoveCamera(CameraControl.CameraPosition.All);
        sTween.Simulate(Camera.mainCamera.gameObject, 2);
        Vector3 pos1 = new Vector3(-35, 330, 11);
        Assert.AreEqual(pos1, Camera.mainCamera.gameObject.transform.position);
        CameraControl.MoveCamera(CameraControl.CameraPosition.Enemy);
        // Requesting the same camera move twice must still end at the fixed position for the enemy
        // view.
        CameraControl.MoveCamera(CameraControl.CameraPosition.Enemy);
        sTween.Simulate(Camera.mainCamera.gameObject, 2);
        Vector3 pos2 = new Vector3(-39, 235, -176);
        Assert.AreEqual(pos2, Camera.mainCamera.gameObject.transform.position);
    }

}
