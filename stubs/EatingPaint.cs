// Stand-in for the eat-the-picture painter (unitycoder_EatingPaint), a renderer that lets the player
// bite the captured picture away. Nothing is drawn: it prints the picture it gets.
using System;
using UnityEngine;

namespace unitycoder_EatingPaint {
    public class EatingPaint : MonoBehaviour {
        public void InitializeEverything() {
            Texture picture = GetComponent<Renderer>().material.mainTexture;
            Console.WriteLine("eating painter: picture " + picture.width + "x" + picture.height);
        }

        public void ReadCurrentCustomBrush() { Console.WriteLine("eating painter: brush ready"); }
    }
}
