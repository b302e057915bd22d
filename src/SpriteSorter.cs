/*
 * Orders UISprite objects by name with string.CompareTo, for non-generic sorts.
 */
using UnityEngine;
using System.Collections;

//숫자를 표시하는 스프라이트들 공통클래스

public class SpriteSorter : IComparer
{
    int IComparer.Compare(object x, object y)
    {
        return (x as UISprite).name.CompareTo((y as UISprite).name);
    }
    
}
