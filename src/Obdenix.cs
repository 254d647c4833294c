/*
 * Holds a name, an age and a URL fixed by the constructor. Outside code can only read them.
 */
using UnityEngine;

public class Obdenix  {

    public Obdenix()
    {
        Name = "Sample Author";
        Age = 34;
        Url = "http://www.author.example";
    }

    public string Name { get; private set; }

    public int Age { get; private set; }

    public string Url { get; private set; }
}
