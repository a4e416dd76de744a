/*
 * Writes the map's layer, fog and light tables to the Unity console as C# text in the shape of
 * Map's static tables. Setting _output triggers one dump on the next frame and clears itself. For
 * the focus in _output_focus (and, for layers, the side in _output_lateral), values are read from
 * the live objects in o.layer, o.fog and o.light. Every other focus is copied from the existing
 * Map tables.
 */
using UnityEngine;

public class Output : MonoBehaviour {
	public bool _output;
	public int _output_focus;
	public Map.eLATERAL _output_lateral = Map.eLATERAL.NONE;

	private void Update(){
		if(_output){
			OutputData();
			_output = false;
		}
	}

	private void OutputData(){
		string output_text;
		//Layer
		output_text = "    //Mapデータ\n";
		output_text += "    //Layer-Position\n";
		output_text += "    public static readonly Vector2[,,] tLAYER_POSITION = {\n";
		// Five sides by eight focuses; each block is labelled with the eLATERAL name cast from i.
		for(int i=0;i<5;i++){
			output_text += "    {//" + (Map.eLATERAL)i +"\n";
			for(int j=0;j<8;j++){
				output_text += "    /*Focus" + (j + 1) + "*/{";
				// Only one side-and-focus block is read live. For example, _output_focus 2 with
				// side 1 replaces the block printed as Focus3 under side 1 with the eight o.layer
				// positions. Labels are 1-based while j is 0-based.
				if(j == _output_focus && i == (int)_output_lateral){
					for(int k=0;k<8;k++){
						output_text += OutputVector2(o.layer[k].transform.localPosition) + ", ";
					}
				}else{
					// Other blocks take their row length from Map's table, while the live block
					// always writes eight entries.
					for(int k=0;k<Map.tLAYER_POSITION.GetLength(1);k++){
						output_text += OutputVector2(Map.tLAYER_POSITION[i,j,k]) + ", ";
					}
				}
				output_text += "},\n";
			}
			output_text += "    },\n";
		}
		output_text += "    };\n";

		output_text += "    //Layer-Scale-LL\n";
		output_text += "    public static readonly float[,] tLAYER_SCALE_LL = {\n";
		// Only the x component of each layer's scale is written.
		for(int j=0;j<8;j++){
			output_text += "    /*Focus" + (j + 1) + "*/{";
			if(j == _output_focus && _output_lateral == Map.eLATERAL.LL){
				for(int k=0;k<8;k++){
					output_text += o.layer[k].transform.localScale.x + "f,";
				}
			}else{
				for(int k=0;k<Map.tLAYER_SCALE_LL.GetLength(1);k++){
					output_text += Map.tLAYER_SCALE_LL[j,k] + "f,";
				}
			}
			output_text += "},\n";
		}
		output_text += "    };\n";

		output_text += "    //Layer-Scale-RR\n";
		output_text += "    public static readonly float[,] tLAYER_SCALE_RR = {\n";
		for(int j=0;j<8;j++){
			output_text += "    /*Focus" + (j + 1) + "*/{";
			if(j == _output_focus && _output_lateral == Map.eLATERAL.RR){
				for(int k=0;k<8;k++){
					output_text += o.layer[k].transform.localScale.x + "f,";
				}
			}else{
				for(int k=0;k<Map.tLAYER_SCALE_RR.GetLength(1);k++){
					output_text += Map.tLAYER_SCALE_RR[j,k] + "f,";
				}
			}
			output_text += "},\n";
		}
		output_text += "    };\n";

		output_text += "    //Layer-Scale\n";
		output_text += "    public static readonly float[,] tLAYER_SCALE = {\n";
		for(int j=0;j<8;j++){
			output_text += "    /*Focus" + (j + 1) + "*/{";
			// The shared tLAYER_SCALE takes live values for any side other than LL and RR,
			// including NONE.
			if(j == _output_focus && _output_lateral != Map.eLATERAL.LL && _output_lateral != Map.eLATERAL.RR){
				for(int k=0;k<8;k++){
					output_text += o.layer[k].transform.localScale.x + "f,";
				}
			}else{
				for(int k=0;k<Map.tLAYER_SCALE.GetLength(1);k++){
					output_text += Map.tLAYER_SCALE[j,k] + "f,";
				}
			}
			output_text += "},\n";
		}
		output_text += "    };\n";

		// Each table group is logged as a separate message: layers first, then fog, then light.
		Debug.Log(output_text);

		//Fog
		output_text = "    //Fog-Position\n";
		output_text += "    public static readonly Vector2[,] tFOG_POSITION = {\n";
		for(int i=0;i<8;i++){
			output_text += "    /*Focus" + (i + 1) + "*/{";
			// Columns follow the length of o.fog rather than Map's table width. An empty fog slot
			// writes zeros, so later entries keep their column positions.
			for(int j=0;j<o.fog.Length;j++){
				if(o.fog[j] != null){
					// Fog and light use only _output_focus; the lateral setting does not apply to
					// them.
					if(i == _output_focus){
						output_text += OutputVector2(o.fog[j].transform.localPosition) + ",";
					}else{
						output_text += OutputVector2(Map.tFOG_POSITION[i,j]) + ",";
					}
				}else{
					output_text += "new Vector2(0,0),";
				}
			}
			output_text += "},\n";
		}
		output_text += "    };\n";

		output_text += "    //Fog-Scale\n";
		output_text += "    public static readonly Vector2[,] tFOG_SCALE = {\n";
		for(int i=0;i<8;i++){
			output_text += "    /*Focus" + (i + 1) + "*/{";
			for(int j=0;j<o.fog.Length;j++){
				if(o.fog[j] != null){
					if(i == _output_focus){
						output_text += OutputVector2(o.fog[j].transform.localScale) + ",";
					}else{
						output_text += OutputVector2(Map.tFOG_SCALE[i,j]) + ",";
					}
				}else{
					output_text += "new Vector2(0,0),";
				}
			}
			output_text += "},\n";
		}
		output_text += "    };\n";

		output_text += "    //Fog-Color\n";
		output_text += "    public static readonly Color[,] tFOG_COLOR = {\n";
		for(int i=0;i<8;i++){
			output_text += "    /*Focus" + (i + 1) + "*/{";
			for(int j=0;j<o.fog.Length;j++){
				if(o.fog[j] != null){
					if(i == _output_focus){
						// Each colour component gets an f suffix so the text reads as a float
						// Color initializer.
						output_text += "new Color(" + o.fog[j].color.r + "f,"
										+ o.fog[j].color.g + "f,"
										+ o.fog[j].color.b + "f,"
										+ o.fog[j].color.a + "f),";
					}else{
						output_text += "new Color(" + Map.tFOG_COLOR[i,j].r + "f,"
										+ Map.tFOG_COLOR[i,j].g + "f,"
										+ Map.tFOG_COLOR[i,j].b + "f,"
										+ Map.tFOG_COLOR[i,j].a + "f),";
					}
				}else{
					output_text += "new Color(0,0,0,0),";
				}
			}
			output_text += "},\n";
		}
		output_text += "    };\n";
		Debug.Log(output_text);

		//Light
		output_text = "    //Light-Range\n";
		output_text += "    public static readonly int[,,] tLIGHT_RANGE = {\n";
		for(int i=0;i<8;i++){
			output_text += "    /*Focus" + (i + 1) + "*/{";
			// Light tables are indexed by focus, then by the two dimensions of o.light. An empty
			// light slot writes -1 in all three tables.
			for(int j=0;j<o.light.GetLength(0);j++){
				output_text += "{";
				for(int k=0;k<o.light.GetLength(1);k++){
					if(o.light[j,k] != null){
						if(i == _output_focus){
							output_text += o.light[j,k].range + ",";
						}else{
							output_text += Map.tLIGHT_RANGE[i,j,k] + ",";
						}
					}else{
						output_text += -1 + ",";
					}
				}
				output_text += "},";
			}
			output_text += "},\n";
		}
		output_text += "    };\n";

		output_text += "    //Light-SpotAngle\n";
		output_text += "    public static readonly int[,,] tLIGHT_ANGLE = {\n";
		for(int i=0;i<8;i++){
			output_text += "    /*Focus" + (i + 1) + "*/{";
			for(int j=0;j<o.light.GetLength(0);j++){
				output_text += "{";
				for(int k=0;k<o.light.GetLength(1);k++){
					if(o.light[j,k] != null){
						if(i == _output_focus){
							output_text += o.light[j,k].spotAngle + ",";
						}else{
							output_text += Map.tLIGHT_ANGLE[i,j,k] + ",";
						}
					}else{
						output_text += -1 + ",";
					}
				}
				output_text += "},";
			}
			output_text += "},\n";
		}
		output_text += "    };\n";

		output_text += "    //Light-Intensity\n";
		output_text += "    public static readonly float[,,] tLIGHT_INTENSITY = {\n";
		for(int i=0;i<8;i++){
			output_text += "    /*Focus" + (i + 1) + "*/{";
			for(int j=0;j<o.light.GetLength(0);j++){
				output_text += "{";
				for(int k=0;k<o.light.GetLength(1);k++){
					if(o.light[j,k] != null){
						if(i == _output_focus){
							output_text += o.light[j,k].intensity + "f,";
						}else{
							output_text += Map.tLIGHT_INTENSITY[i,j,k] + "f,";
						}
					}else{
						output_text += -1 + ",";
					}
				}
				output_text += "},";
			}
			output_text += "},\n";
		}
		output_text += "    };\n";
		Debug.Log(output_text);
	}

	/// <summary>
	/// Used for layer and fog positions and for fog scales; Vector3 values passed in are narrowed
	/// to x and y by Unity's implicit conversion.
	/// </summary>
	private string OutputVector2(Vector2 pos){
		return "new Vector2(" + pos.x + "f, " + pos.y + "f)";
	}
}
