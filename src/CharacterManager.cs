using System.Collections.Generic;

public class CharacterManager : Singletone<CharacterManager>
{
    public List<Character> personajes = new List<Character>();
}
