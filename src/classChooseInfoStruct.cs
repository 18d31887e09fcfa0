/*
 * Serializable record of one class choice: index, name, texts, image and lock flag.
 */
using System;
using UnityEngine;

[Serializable]
public struct classChooseInfoStruct {
    public int class_index;
    public string class_name;
    public string class_detail;
    public string class_stats;
    public Sprite class_img;
    public bool isLock;
}
