/// <summary>
/// Light that switches instantly or fades over a given duration.
/// </summary>
public interface ILightSprite
{
    void TurnOn();

    void TurnOff();

    void FadeIn(float _dur);

    void FadeOut(float _dur);

    void FadeTo(float _percent, float _dur);
}
