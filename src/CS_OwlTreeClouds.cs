/*
 * Cutscene with three dark cloud puppets, all at fixed Zdepth 5000 and added to both puppet
 * collections. Each bobs vertically on its own looping, reflecting tween: -10 over 4.5, 8 over
 * 3.5, and -5 over 4.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
	public class CS_OwlTreeClouds : CutScene
	{
		Puppet darkCloud;
		Puppet darkCloud1;
		Puppet darkCloud2;

		public CS_OwlTreeClouds()
		{
			Init();
		}

		public override void Init()
		{
			focusCam = false;
			
			darkCloud = new Puppet("darkCloud", new Vector3(155 * 4, 0, -320));
			// darkCloud1 sits at Z -304, while the other two clouds use -320.
			darkCloud1 = new Puppet("darkCloud", new Vector3(350 * 4, 0, 4*4-320));
			darkCloud2 = new Puppet("darkCloud", new Vector3(248 * 4, 0, -320));

			darkCloud.Zdepth = 5000;
			darkCloud1.Zdepth = 5000;
			darkCloud2.Zdepth = 5000;


			puppets.AddRange(new List<Puppet> { darkCloud, darkCloud1, darkCloud2 });
			puppetList.AddRange(new List<Puppet> { darkCloud, darkCloud1, darkCloud2 });

			tweener.Tween(darkCloud, new { myY = -10 }, 4.5f).Repeat(-1).Reflect();
			tweener.Tween(darkCloud1, new { myY = 8 }, 3.5f).Repeat(-1).Reflect();
			tweener.Tween(darkCloud2, new { myY = -5 }, 4).Repeat(-1).Reflect();
		}

	}

}
