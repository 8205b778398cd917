namespace DalvaRio.CommonControls
{
	public partial class MinMaxAvgChart
	{
		void Init(){}
	}
}
