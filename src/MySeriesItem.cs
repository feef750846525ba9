/*
 * Holds a serializable list of MyLineItem entries, initialized empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class MySeriesItem  {
    public List<MyLineItem> items = new List<MyLineItem>();
}
