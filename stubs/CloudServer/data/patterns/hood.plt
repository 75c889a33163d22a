PPP00000001,NAME stand-in sample pattern (cloud API stand-in data, for tests and local runs)
PP1P1)
PP2 0,0
1500,0
1450,900
50,900
0,0
PP2
PP1P1)
PP2 600,300
900,300
900,450
600,450
600,300
PP2
