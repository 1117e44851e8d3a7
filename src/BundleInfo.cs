/*
 * Plain holder for a bundle's name, version number and file size.
 */
using UnityEngine;

public class BundleInfo {
    public string bundleName;
    public int version;
    public float fileSize;
}
