/*
 * Extends MyStoryBase with its own MyLineItem list, which starts out empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyStorySingle : MyStoryBase {

    public List<MyLineItem> items = new List<MyLineItem>();

}
