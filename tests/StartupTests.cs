using Xunit;

public class StartupTests
{
    [Fact]
    public void Placeholder() { }
}
