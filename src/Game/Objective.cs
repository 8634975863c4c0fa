namespace Game
{
	/// <summary>
	/// An entry of game_controller's objective list.
	/// </summary>
	public class Objective
	{
		public string Name;
		public string Description;

		public Objective(string name, string description)
		{
			Name = name;
			Description = description;
		}
	}
}
