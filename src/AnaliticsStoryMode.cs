public class AnaliticsStoryMode : Singletone<AnaliticsStoryMode>
{
    public int stage;
}
